namespace Belsavel.GameModes
{
	/// <summary>
	/// Playing the board: taps reach the board's objects as they are.
	/// </summary>
	public class LocalBoardMode : GameMode<LocalBoardMode>
	{
	}
}
