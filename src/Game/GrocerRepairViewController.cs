/*
 * The repair dialog for a grocer under construction. GrocerRepairView shows the grocer's name and
 * hands its parts container to the controller, which runs a pool with one row for each
 * construction part. Repair asks the grocer to put its parts in and hides the dialog only when
 * that succeeds; the info button opens the parts info dialog. Present queues ShowView, which
 * builds "GrocerRepairDialog"; on dismiss the controller takes ShowView off the manager, clears
 * its pool and unsubscribes.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Items;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	public class GrocerRepairView : MonoBehaviour
	{
		[SerializeField]
		private FontController _headerLabel;
		[SerializeField]
		private RectTransform _partsContainer;

		private GrocerRepairViewController _controller;

		public void Configure(GrocerRepairViewController controller)
		{
			_controller = controller;
			_headerLabel.text = controller.GrocerName;
			// The container is handed over before any row exists, since the pool creates its rows
			// inside it.
			controller.PresentParts(_partsContainer);
		}

		public void OnRepairPressed()
		{
			_controller.Repair();
		}

		public void OnInfoPressed()
		{
			_controller.ShowPartsInfo();
		}
	}

	/// <summary>
	/// The grocer under construction: the parts it takes and how many the player has; repairing
	/// puts them in once all are there.
	/// </summary>
	public class GrocerRepairViewController : IViewEventSubscriber, IViewDismissSubscriber, IViewControllerPoolDelegate<PartsNeededItemViewController>
	{
		private const string kPartPrefab = "PartsNeededItem";

		private readonly GrocerShopBehaviour _grocer;
		/// <summary>
		/// Read once here; ConstructionParts builds a new list on each read, so these objects back
		/// the rows while FinishConstruction checks a fresh list of its own.
		/// </summary>
		private readonly List<ConstructablePart> _parts;
		private readonly ViewControllerPool<PartsNeededItemViewController> _partViewControllerPool;
		private RectTransform _partsContainer;
		private Dialog _dialog;

		public GrocerRepairViewController(GrocerShopBehaviour grocer)
		{
			_grocer = grocer;
			_parts = grocer.ConstructionParts;
			_partViewControllerPool = new ViewControllerPool<PartsNeededItemViewController>(this);
		}

		public string GrocerName
		{
			get { return _grocer.ItemMessage.BaseItem.name; }
		}

		public static void Present(GrocerRepairViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("GrocerRepairDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<GrocerRepairView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void PresentParts(RectTransform partsContainer)
		{
			_partsContainer = partsContainer;
			// The pool calls back into PoolCount, MakePoolableViewController and
			// RefreshPoolableViewController, so the container must be stored first.
			_partViewControllerPool.Refresh();
		}

		public PartsNeededItemViewController MakePoolableViewController(int index)
		{
			// A new row is created under the container for the part at this index.
			return new PartsNeededItemViewController(_partsContainer.gameObject, _parts[index], kPartPrefab);
		}

		public void RefreshPoolableViewController(PartsNeededItemViewController controller, int index)
		{
			// A reused row is pointed at the part for its new index and redrawn.
			controller.Part = _parts[index];
			controller.Refresh();
		}

		public int PoolCount
		{
			// One row per part; with no parts the pool has no rows.
			get { return _parts.Count; }
		}

		/// <summary>
		/// Refused, with nothing taken, while a part is short.
		/// </summary>
		public void Repair()
		{
			// FinishConstruction refuses, taking nothing, while a part is short; the dialog then
			// stays open.
			if (_grocer.FinishConstruction())
			{
				_dialog.Hide();
			}
		}

		public void ShowPartsInfo()
		{
			PartsInfoViewController.Present(new PartsInfoViewController(), ViewPresentation.Immediate);
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			// Clears the part rows together with the dialog's teardown.
			_partViewControllerPool.Clear();
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
