/*
 * A dialog showing one item's mastery. Present queues ShowView; ShowView creates the
 * CraftMasteryDialog prefab and passes the controller's data to the view. The view fills in the
 * name, thumbnail, both level icons and a progress label, then adds one reward row per reward
 * name. On dismissal the controller removes its queued entry and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game.Mastery
{
	public class CraftMasteryView : MonoBehaviour, IConfigurable<ICraftMasteryViewData>
	{
		private const string kRewardRowPrefab = "CraftMasteryRewardRow";

		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private Image _currentLevelIcon;
		[SerializeField]
		private Image _nextLevelIcon;
		[SerializeField]
		private FontController _progressLabel;
		[SerializeField]
		private RectTransform _rewardContainer;

		public void Configure(ICraftMasteryViewData data)
		{
			_nameLabel.text = data.ItemName;
			_thumbnail.AsyncLoadSprite(data.ItemThumbnail);
			_currentLevelIcon.AsyncLoadSprite(data.MasteryCurrentLevelIcon);
			_nextLevelIcon.AsyncLoadSprite(data.MasteryNextLevelIcon);
			// Example: progress 3 with threshold 10 shows "3/10".
			_progressLabel.text = string.Format("{0}/{1}", data.MasteryCurrentProgress, data.MasteryNextThreshold);
			// Rows follow the names array, and the images, amounts and descriptions arrays are
			// read at the same index, so all four need the same length. Each read of a property
			// can build its array again.
			for (int i = 0; i < data.MasteryRewardNames.Length; i++)
			{
				// The row prefab is loaded from Resources once per row, and rows are added without
				// removing any that already exist.
				var row = Instantiate(Resources.Load<GameObject>(kRewardRowPrefab), _rewardContainer);
				row.name = kRewardRowPrefab + " " + i;
				// Each row needs children named Name, Image, Amount and Description that carry
				// these components.
				row.transform.FindChild("Name").GetComponent<FontController>().text = data.MasteryRewardNames[i];
				row.transform.FindChild("Image").GetComponent<Image>().AsyncLoadSprite(data.MasteryRewardImages[i]);
				row.transform.FindChild("Amount").GetComponent<FontController>().text = data.MasteryRewardAmounts[i];
				row.transform.FindChild("Description").GetComponent<FontController>().text = data.MasteryRewardDescriptions[i];
			}
		}
	}

	/// <summary>
	/// The mastery of a food: its level, the progress to the next, and what the next gives.
	/// </summary>
	public class CraftMasteryViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly ICraftMasteryViewData _data;
		private Dialog _dialog;

		public CraftMasteryViewController(ICraftMasteryViewData data)
		{
			_data = data;
		}

		public static void Present(CraftMasteryViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CraftMasteryDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<CraftMasteryView>().Configure(_data);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
