using System.IO;
using Xunit;

namespace Game.Tests
{
	public class PlayerTests : Scene
	{
		[Fact]
		public void StartsTheSceneRunsFramesShowsItPausesResumesAndQuits()
		{
			var output = new StringWriter();

			int status = Player.Program.Run(new StringReader("frames 10\nshow\npause\nresume\nquit\nshow\n"), output);

			Assert.Equal(0, status);
			Assert.Equal("Game\n", output.ToString().Replace("\r", ""));
		}
	}
}
