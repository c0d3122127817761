using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.DecorationNodes;
using Belsavel.DisplayNotice;
using Belsavel.Game.OrderBoard;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's start: the one component of the start scene. It creates the managers that the
	/// scene would hold, the main canvas, the camera and the board, registers the game context
	/// models and logs in to the server, whose game context builds the board.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
		void Awake()
		{
			var mainCanvas = new GameObject("MainCanvas");
			mainCanvas.AddComponent<Canvas>();
			ViewManagerRegistry.MainViewManager = mainCanvas.AddComponent<ViewManager>();
			gameObject.AddComponent<ViewPresentationManager>();
			gameObject.AddComponent<AndroidBackButtonManager>();
			Instantiate(Resources.Load<GameObject>("MainCamera"));
			new GameObject("Board").AddComponent<BoardManager>();

			var gameContextController = gameObject.AddComponent<GameContextController>();
			IGameContextModel[] models =
			{
				gameObject.AddComponent<AppConstants>(),
				gameObject.AddComponent<AppItemList>(),
				gameObject.AddComponent<AppUserInfo>(),
				gameObject.AddComponent<BoardStorageManager>(),
				gameObject.AddComponent<DecorationNodeTypeList>(),
				gameObject.AddComponent<DisplayNotices>(),
				gameObject.AddComponent<OrderSlotSchedule>(),
				gameObject.AddComponent<SharedBoard>(),
			};
			foreach (var model in models)
			{
				model.InitGameContextModel(gameContextController);
			}
			gameContextController.Login();

			gameObject.AddComponent<NoticeManager>();
		}
	}
}
