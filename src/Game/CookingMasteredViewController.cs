/*
 * Shows a popup when a food reaches a new mastery level. Present queues ShowView with the
 * presentation manager. ShowView builds the dialog, fills it with the item's name and picture, and
 * subscribes this controller to it. OnViewDismiss then takes the queued entry back out and
 * unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Tells that the player reached a new mastery level of a food.
	/// </summary>
	public class CookingMasteredViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly int _itemId;
		private Dialog _dialog;

		public CookingMasteredViewController(int itemId)
		{
			_itemId = itemId;
		}

		/// <summary>
		/// The third Push argument is passed as 0f here.
		/// </summary>
		public static void Present(CookingMasteredViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			// The item is looked up only when the dialog is actually shown.
			var item = AppItemList.Instance.LoadById(_itemId);
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CookingMasteredDialog", dialog => {
				_dialog = dialog;
				// The mastered title is built by formatting the item's name into a shared string.
				dialog.GetComponent<CookingPopupView>().Configure(string.Format(AppSharedStrings.CookingMasteredItemName, item.BaseItem.name), item.CellBoardItem.thumbnail);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			// Removes ShowView by the same method reference that Present pushed. _dialog was set
			// in the create callback, so this assumes the dialog had loaded.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
