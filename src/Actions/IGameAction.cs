namespace Belsavel.Actions
{
	/// <summary>
	/// Something the game does for the player, such as moving the camera, and can take back.
	/// </summary>
	public interface IGameAction
	{
		void Execute();
		void Undo();
	}
}
