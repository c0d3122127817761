using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The order board dialog: it holds the collection of order cells. Its close button cannot be
	/// pressed while a cell animates.
	/// </summary>
	public class OrderBoardViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "OrderBoardDialog";

		private Dialog _dialog;

		public static void Present(OrderBoardViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				var collectionViewController = new OrderBoardCollectionViewController(dialog.GetComponentInChildren<OrderBoardCollectionView>(), this);
				OrderBoardCollectionViewController.Present(collectionViewController);
				dialog.Show();
			});
		}

		/// <summary>
		/// Hides the dialog, or drops it if it has not shown yet.
		/// </summary>
		public void Dismiss()
		{
			if (_dialog != null)
			{
				_dialog.Hide();
			}
			else
			{
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			_dialog = null;
		}

		public void OnElementAnimationStateChanged(bool isAnimating)
		{
			if (_dialog != null)
			{
				_dialog.transform.FindChild("CloseButton").GetComponent<Button>().interactable = !isAnimating;
			}
		}

		/// <summary>
		/// Names a required item in a slider, with its picture.
		/// </summary>
		public void ShowItemInfoSlider(AppOrderRequiredItem orderRequiredItem)
		{
			var itemMessage = AppItemList.Instance.LoadById(orderRequiredItem.ItemId);
			MessageSliderViewController.Present(new MessageSliderViewController(itemMessage.BaseItem.name, orderRequiredItem.Thumbnail), ViewPresentation.Immediate);
		}
	}
}
