/*
 * A slider that reports full storage and leads to the storage upgrade. Present queues ShowView,
 * which reuses or creates the slider, configures its view with this controller, keeps it top-most
 * and subscribes to its events. Tapping upgrade hides the slider, then opens the storage dialog
 * for the default storage cell with its upgrade highlighted.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Tells that storage is full, with the way to the upgrade.
	/// </summary>
	public class StorageFullViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private ReusableView _slider;

		public static void Present(StorageFullViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>("StorageFullSlider", slider => {
				_slider = slider;
				slider.GetComponent<StorageFullView>().Configure(this);
				slider.GetOrAddComponent<TopMostView>();
				slider.SubscribeToViewEvents(this);
				slider.Show();
			});
		}

		public void OnUpgradeTapped()
		{
			CloseSlider();
			StorageViewController.Present(new StorageViewController(BoardStorageManager.Instance.GetDefaultStorageCell(), true), ViewPresentation.Immediate);
		}

		public void CloseSlider()
		{
			// _slider is null before the slider shows and after it is dismissed, so closing then
			// does nothing.
			if (_slider != null)
			{
				_slider.Hide();
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_slider.UnsubscribeToViewEvents(this);
			// Cleared so that a later CloseSlider does not act on a dismissed slider.
			_slider = null;
		}
	}
}
