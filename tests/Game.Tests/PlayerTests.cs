/*
 * Runs the player program on a script of commands, read line by line. It checks the exit status 0
 * and the output: the login log lines, and a view tree in which QuestIntroDialog appears on
 * exactly one line, with its title.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class PlayerTests : Scene
	{
		[Fact]
		public void StartsTheSceneLogsInRunsFramesShowsItPausesResumesAndQuits()
		{
			var output = new StringWriter();

			int status = Player.Program.Run(new StringReader("frames 10\nshow\npause\nresume\nquit\nshow\n"), output);

			Assert.Equal(0, status);
			var lines = output.ToString().Replace("\r", "").Split('\n');
			Assert.StartsWith("server: login baker; game context: AppCategorySlotList, AppCoinPackageList, AppConstants, AppCraftList, AppItemList, AppUserInfo, Board", lines[0]);
			Assert.Contains(lines, line => line.StartsWith("Logged in; game context: AppCategorySlotList, AppCoinPackageList, AppConstants, AppCraftList, AppItemList, AppUserInfo, Board"));
			Assert.Single(lines, "QuestIntroDialog");
			Assert.Contains("  Title \"Grand Opening\"", lines);
		}
	}
}
