/*
 * Shows the popup for a recipe learned through a discovery. CookingPopupView fills in a title and
 * a picture; the mastery popup uses the same view. The controller queues ShowView with the
 * presentation manager. At show time it asks DiscoveryManager for the learned craft and fills the
 * popup. On dismiss it takes its queued entry out and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The popup of a cooking event: what it is about, by name and picture.
	/// </summary>
	public class CookingPopupView : MonoBehaviour
	{
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private Image _image;

		/// <summary>
		/// The title is set at once. The sprite loads by name through AsyncLoadSprite.
		/// </summary>
		public void Configure(string title, string imageName)
		{
			_titleLabel.text = title;
			_image.AsyncLoadSprite(imageName);
		}
	}

	/// <summary>
	/// Tells that a discovery taught its recipe.
	/// </summary>
	public class CookingRecipeLearnedViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		/// <summary>
		/// The craft id whose recipe is looked up when the dialog shows.
		/// </summary>
		private readonly int _craftId;
		private Dialog _dialog;

		public CookingRecipeLearnedViewController(int craftId)
		{
			_craftId = craftId;
		}

		/// <summary>
		/// The third Push argument is passed as 0f here, as in the mastery popup.
		/// </summary>
		public static void Present(CookingRecipeLearnedViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			// Looked up at show time, not in the constructor. The title and picture both come from
			// this result.
			var recipe = DiscoveryManager.Instance.CraftLearnedByDiscovery(_craftId);
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CookingRecipeLearnedDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<CookingPopupView>().Configure(recipe.Name, recipe.ProductItemMessage.CellBoardItem.thumbnail);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		/// <summary>
		/// Removes the queued ShowView and unsubscribes. _dialog is set only once the create
		/// callback has run.
		/// </summary>
		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
