using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.DecorationNodes;
using Belsavel.DisplayNotice;
using Belsavel.Game.OrderBoard;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's start: the one component of the start scene. It creates the managers that the
	/// scene would hold, registers the game context models and logs in to the server.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
		void Awake()
		{
			var gameContextController = GameContextController.Instance;
			IGameContextModel[] models =
			{
				AppConstants.Instance,
				AppUserInfo.Instance,
				BoardStorageManager.Instance,
				DecorationNodeTypeList.Instance,
				DisplayNotices.Instance,
				OrderSlotSchedule.Instance,
			};
			foreach (var model in models)
			{
				model.InitGameContextModel(gameContextController);
			}
			gameContextController.Login();
		}
	}
}
