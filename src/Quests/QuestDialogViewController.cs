using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Quests
{
	/// <summary>
	/// Shows one of a quest's dialogs, made from its prefab and configured by the subclass.
	/// </summary>
	public abstract class QuestDialogViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		protected readonly IQuest _quest;
		private readonly string _prefabName;
		protected Dialog _dialog;

		protected QuestDialogViewController(IQuest quest, string prefabName)
		{
			_quest = quest;
			_prefabName = prefabName;
		}

		public static void Present(QuestDialogViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		protected abstract QuestDialogViewConfig MakeConfig();

		/// <summary>
		/// What the dialog's going away does besides.
		/// </summary>
		protected virtual void OnDismissed()
		{
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(_prefabName, dialog => {
				_dialog = dialog;
				dialog.GetComponent<QuestDialogView>().Configure(MakeConfig());
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			OnDismissed();
		}
	}
}
