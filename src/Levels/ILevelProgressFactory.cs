/*
 * Makes an ILevelProgressMessage through MakeLevelProgress.
 */
namespace Belsavel.Levels
{
	public interface ILevelProgressFactory
	{
		ILevelProgressMessage MakeLevelProgress();
	}
}
