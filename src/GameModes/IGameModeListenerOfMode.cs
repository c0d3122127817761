namespace Belsavel.GameModes
{
	/// <summary>
	/// A listener of one game mode: the mode tells it when it enters and leaves.
	/// </summary>
	public interface IGameModeListener<TMode> : IGameModeListener where TMode : GameMode
	{
	}
}
