/*
 * Will and Did callbacks for entering, reentering and leaving a game mode, plus a settable
 * subscription flag.
 */
namespace Belsavel.GameModes
{
	public interface IGameModeListener
	{
		void WillEnterGameMode();

		void DidEnterGameMode();

		void WillReenterGameMode();
		
		void DidReenterGameMode();

		void WillLeaveGameMode();

		void DidLeaveGameMode();

		bool IsSubscribed { get; set; }

	}
}
