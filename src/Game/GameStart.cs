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
	/// scene would hold and the main canvas, registers the game context models and logs in to the
	/// server.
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

			var gameContextController = gameObject.AddComponent<GameContextController>();
			IGameContextModel[] models =
			{
				gameObject.AddComponent<AppConstants>(),
				gameObject.AddComponent<AppUserInfo>(),
				gameObject.AddComponent<BoardStorageManager>(),
				gameObject.AddComponent<DecorationNodeTypeList>(),
				gameObject.AddComponent<DisplayNotices>(),
				gameObject.AddComponent<OrderSlotSchedule>(),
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
