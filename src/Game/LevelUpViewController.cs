/*
 * A level-up dialog. Present queues the controller's ShowView with the view presentation manager;
 * ShowView builds the dialog from a prefab and passes the controller to the view, which shows the
 * user's current level and the names of items unlocked at exactly that level. Continue hides the
 * dialog; on dismissal the controller removes its queued entry, unsubscribes and marks itself
 * dismissed.
 */
using System.Linq;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	public class LevelUpView : MonoBehaviour
	{
		[SerializeField]
		private FontController _levelLabel;
		[SerializeField]
		private FontController _unlockedLabel;

		private LevelUpViewController _controller;

		public void Configure(LevelUpViewController controller)
		{
			_controller = controller;
			_levelLabel.text = controller.Level.ToString();
			_unlockedLabel.text = controller.UnlockedItemNames;
		}

		public void OnContinuePressed()
		{
			_controller.CloseDialog();
		}
	}

	/// <summary>
	/// The user's new level, and the items that it unlocks.
	/// </summary>
	public class LevelUpViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "LevelUpDialog";

		private Dialog _dialog;

		public int Level
		{
			get { return UserInfo.Instance.Level; }
		}

		public string UnlockedItemNames
		{
			// Names are joined with ", " in item id order, giving an empty string when no item has
			// this level as its minimum.
			get { return string.Join(", ", AppItemList.Instance.Data.data.Values.Where(item => item.MinLevel == Level).OrderBy(item => item.ItemId).Select(item => item.BaseItem.name)); }
		}

		public bool IsViewShown { get; private set; }

		public bool IsViewDismissed { get; private set; }

		public static void Present(LevelUpViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				dialog.GetComponent<LevelUpView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
				IsViewShown = true;
			});
		}

		public void CloseDialog()
		{
			// _dialog is null before the dialog is created and after dismissal, so closing at
			// those times does nothing.
			if (_dialog != null)
			{
				_dialog.Hide();
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			// Removes the same ShowView delegate that Present pushed.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			_dialog = null;
			IsViewDismissed = true;
		}
	}
}
