/*
 * Builds the game at startup, in an order the later steps depend on. It creates the canvas and
 * view manager, then the quest task and action registrations. Next come the pre-login initializers
 * and the game context models, each bound to one controller. Board managers and the board follow.
 * Two one-shot handlers wait for the first board cells and the first context update before
 * starting fast simulation and the quest UI. Login runs only after all of this is attached.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.Initialization;
using Belsavel.DecorationNodes;
using Belsavel.DisplayNotice;
using Belsavel.Game.Crafting;
using Belsavel.Game.Mastery;
using Belsavel.Game.OrderBoard;
using Belsavel.GameModes;
using Belsavel.Loot;
using Belsavel.OrderBoard;
using Belsavel.Quests;
using Belsavel.Rewards;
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
		private System.IDisposable _questUIListeners;

		void Awake()
		{
			var mainCanvas = new GameObject("MainCanvas");
			mainCanvas.AddComponent<Canvas>();
			// Registered first so that every later view, including the HUD, is created on this
			// canvas.
			ViewManagerRegistry.MainViewManager = mainCanvas.AddComponent<ViewManager>();
			gameObject.AddComponent<ViewPresentationManager>();
			gameObject.AddComponent<AndroidBackButtonManager>();
			Instantiate(Resources.Load<GameObject>("MainCamera"));
			QuestTaskRegistry.Instance.Register(QuestTaskType.QuestTaskPopulationHave, (message, quest) => new PopulationHaveQuestTask(message, quest));
			QuestTaskRegistry.Instance.Register(QuestTaskType.QuestTaskHarvestCraft, (message, quest) => new HarvestCraftQuestTask(message, quest));
			QuestTaskRegistry.Instance.Register(QuestTaskType.QuestTaskStartCraft, (message, quest) => new StartCraftQuestTask(message, quest));
			QuestTaskRegistry.Instance.Register(AppQuestTaskType.QuestTaskDiscovery, (message, quest) => new DiscoveryQuestTask(message, quest));
			QuestTaskRegistry.Instance.Register(AppQuestTaskType.QuestTaskHaveDiscovery, (message, quest) => new HaveDiscoveryQuestTask(message, quest));
			QuestActions.QuestActionRegistry.Instance.Register(new AppHighLightUpgradeStorageQuestAction());
			QuestActions.QuestActionRegistry.Instance.Register(new AppHighlightGrocerUpgradeQuestAction());
			AppHooks.RegisterHooks();
			gameObject.AddComponent<AppRewardFactory>();
			// Sees only the components added to this object so far; the models and managers added
			// below are not included.
			foreach (var service in GetComponents<IInitializable>())
			{
				service.InitializeBeforeLogin();
			}
			InteractiveRewardManager.Instance.PositionFinder = new AppInteractiveRewardPositionFinder();

			var gameContextController = gameObject.AddComponent<GameContextController>();
			IGameContextModel[] models =
			{
				gameObject.AddComponent<AppConstants>(),
				gameObject.AddComponent<AppCoinPackageList>(),
				gameObject.AddComponent<AppCraftList>(),
				gameObject.AddComponent<AppItemList>(),
				gameObject.AddComponent<AppUserInfo>(),
				gameObject.AddComponent<BoardStorageManager>(),
				gameObject.AddComponent<CookingStageList>(),
				gameObject.AddComponent<DecorationNodeTypeList>(),
				gameObject.AddComponent<DiscoveryManager>(),
				gameObject.AddComponent<DisplayNotices>(),
				gameObject.AddComponent<ItemMasteryManager>(),
				gameObject.AddComponent<LevelScheduleManager>(),
				gameObject.AddComponent<LootManager>(),
				gameObject.AddComponent<OrderBoardLootSchedule>(),
				gameObject.AddComponent<OrderSlotList>(),
				gameObject.AddComponent<OrderSlotSchedule>(),
				gameObject.AddComponent<OrderTicketList>(),
				gameObject.AddComponent<QuestManager>(),
				gameObject.AddComponent<SharedBoard>(),
				gameObject.AddComponent<Belsavel.Tutorials.TutorialManager>(),
				gameObject.AddComponent<UserGrocerItemDictionary>(),
				gameObject.AddComponent<ValuePack>(),
				gameObject.AddComponent<AppCategorySlotList>(),
				gameObject.AddComponent<Belsavel.Social.FBGiftingModel>(),
				gameObject.AddComponent<Belsavel.Social.UserGiftList>(),
			};
			foreach (var model in models)
			{
				// Every model is bound to the controller before Login is called further down.
				model.InitGameContextModel(gameContextController);
			}
			// Made after the models, so that they have taken the game context when the board is
			// built from it and tells its population.
			gameObject.AddComponent<OrderBoardManager>();
			gameObject.AddComponent<FastSimulationManager>();
			gameObject.AddComponent<BakerManager>();
			gameObject.AddComponent<GrocerInventoryManager>();
			// Subscribed before the board object is made on the next line, so the first cells
			// added are not missed.
			BoardManager.OnInitialCellsAddedToBoard += InitializeFastSimulation;
			new GameObject("Board").AddComponent<BoardManager>();
			gameObject.AddComponent<GameModeManager>().EnableGameMode<LocalBoardMode>();
			var questUIManager = gameObject.AddComponent<QuestUIManager>();
			// Only the setup runs now; Initialize waits for the first game context update.
			questUIManager.PreInitialzeSetup();
			// The quest UI starts once the login's game context has come.
			GameContextController.OnGameContextUpdated += InitializeQuestUI;
			// Called after both one-shot handlers are attached.
			gameContextController.Login();

			gameObject.AddComponent<NoticeManager>();
			gameObject.AddComponent<CookingEventPresenter>();
		}

		private void InitializeQuestUI(System.Collections.Generic.Dictionary<string, object> updatedKeys)
		{
			// Unsubscribes itself, so the quest UI and HUD start only once; the returned
			// disposable is kept for OnDestroy.
			GameContextController.OnGameContextUpdated -= InitializeQuestUI;
			_questUIListeners = GetComponent<QuestUIManager>().Initialize();
			HUDViewController.Present(new HUDViewController());
		}

		/// <summary>
		/// The time away is simulated once the board is in.
		/// </summary>
		private void InitializeFastSimulation(System.Collections.Generic.List<Cell> cells)
		{
			// The same one-shot pattern: fast simulation starts only on the first cells added.
			BoardManager.OnInitialCellsAddedToBoard -= InitializeFastSimulation;
			FastSimulationManager.Instance.Initialize();
		}

		void OnDestroy()
		{
			// Both handlers are removed here too, in case their events never fired.
			BoardManager.OnInitialCellsAddedToBoard -= InitializeFastSimulation;
			GameContextController.OnGameContextUpdated -= InitializeQuestUI;
			if (_questUIListeners != null)
			{
				_questUIListeners.Dispose();
			}
		}
	}
}
