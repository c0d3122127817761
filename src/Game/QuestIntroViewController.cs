/*
 * Shows a quest's intro dialog through the shared view presentation queue. The constructor copies
 * the quest's title, intro message and id. Present queues an action that calls ShowView with the
 * intro message's delay. ShowView pauses the main canvas snapshot, hides the HUD, reuses or
 * creates the dialog, configures it, attaches the back-button and snapshot-removal behaviours,
 * subscribes to view events and shows the dialog. The view event callbacks then mark the quest as
 * seen when the dialog shows, may open the quest view when hiding begins, and undo the HUD, queue,
 * behaviour and subscription setup on dismiss.
 */
using System;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Quests;
using Belsavel.Rewards;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// Carries the text, image and owning controller to QuestIntroView.Configure.
	/// </summary>
	public class QuestIntroViewConfig
	{
		public string title;
		public string guideImage;
		public string description;
		public QuestIntroViewController controller;
	}
	
	public class QuestIntroViewController : IViewEventSubscriber, IViewShowBeginSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
	{
		QuestIntroView      _questIntroView;
		ReusableDialog      _reusableDialog;
		String              _questName;
		IntroViewMessage    _questIntroMessage;
		int                 _questId;
		bool                _openQuestViewOnHide;
		
		public QuestIntroViewController(IQuest questItem, bool openQuestViewOnHide)
		{
			_questName = questItem.GetData().title;
			_questIntroMessage = questItem.GetData().introView;
			_questId = questItem.Id;
			_openQuestViewOnHide = openQuestViewOnHide;
		}

		public static void Present(QuestIntroViewController controller, ViewPresentation type)
		{
			IQuest quest = QuestManager.Instance.LoadQuestById(controller._questId);
			float delay = controller._questIntroMessage.delay;
			QuestIntroPresentViewAction action = new QuestIntroPresentViewAction(controller.ShowView, delay, quest);
			// The action is removed before it is pushed, so any matching entry already in the
			// queue is cleared first.
			ViewPresentationManager.Instance.Remove(action);
			ViewPresentationManager.Instance.Push(action, type);	
		}
		
		void ShowView()
		{		
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableDialog>("QuestIntroDialog", delegate(ReusableDialog view) {
		    	// This Hidden entry stays on the HUD stack until OnViewDismiss removes it.
		    	HUDStack.Instance.Push(HUDStack.State.Hidden);
				_questIntroView = view.GetComponent<QuestIntroView>();
				_questIntroView.Configure(new QuestIntroViewConfig(){
                    controller = this,
			        title = _questName,
			        guideImage = _questIntroMessage.image,
			        description = _questIntroMessage.text
                });
				
				// The debug view may not exist, so it is only configured when one is returned.
				QuestDebugView debugView = QuestDebugView.GetOrAddDebugView(view.gameObject);
				if(debugView != null)
				{
					debugView.Configure(new QuestDebugViewConfig(){
							questId = _questId
					});
				}
				
				_reusableDialog = view;
				
				_reusableDialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				_reusableDialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				// This subscription is what routes the show, hide and dismiss callbacks below to
				// this controller. It is undone in OnViewDismiss.
				_reusableDialog.SubscribeToViewEvents(this);

				_reusableDialog.Show();
			});
		}

        public void OnViewShowBegin(UnityEngine.GameObject view)
        {
            // This records the quest as the last one seen. QuestUIManager.OnNewQuestSelected
            // compares against this id, and MarkQuestSeen uses it.
            QuestUIManager.Instance.SetQuestToSeen(_questId);
        }
		
		public void OnViewHideBegin(UnityEngine.GameObject view)
		{
			// QuestUIManager passes true for mandatory intros raised at startup or when a quest
			// starts, and false when the player selects a quest.
			if(_openQuestViewOnHide)
			{
				QuestUIManager.Instance.PresentQuestViewController(_questId);
			}
		}
		
		public void OnViewDismiss(UnityEngine.GameObject view){
			HUDStack.Instance.Remove(HUDStack.State.Hidden);
			// Removes the queued ShowView presentation now that the dialog is finished.
			ViewPresentationManager.Instance.Remove(ShowView);
			
			_reusableDialog.RemoveComponent<AndroidBackDefaultHideBehavior>();
			_reusableDialog.RemoveComponent<SnapshotRemovalBehavior>();
			_reusableDialog.UnsubscribeToViewEvents(this);
			// Clearing the reference makes later CloseDialog calls do nothing.
			_reusableDialog = null;
		}
		
		public void CloseDialog(){
			if( _reusableDialog != null ){
				_reusableDialog.Hide();
			}
		}
	}
}
