/*
 * Feeds the list of recipe rows to a collection view and relays row actions to the cooking dialog
 * controller. The collection view asks for the row count, prefab and size. It then calls
 * OnSetupElement for each shown row, which configures the row with the craft at its index.
 * Selection, deselection and closing are all passed to the parent controller, so the selected
 * state lives there and not here.
 */
using System.Collections.Generic;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The recipe rows of the cooking dialog; picking one selects it in the dialog.
	/// </summary>
	public class CookingCollectionViewController : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		private const string kRowPrefab = "CookingRow";

		private readonly CookingViewController _parentViewController;
		/// <summary>
		/// Kept as the reference the caller passed in. Indexes handed out by the view must stay
		/// inside its count.
		/// </summary>
		private readonly List<AppCraftMessage> _crafts;

		public CookingCollectionViewController(CookingViewController parentViewController, List<AppCraftMessage> crafts)
		{
			_parentViewController = parentViewController;
			_crafts = crafts;
		}

		/// <summary>
		/// Read from the parent each time, so this value always matches the dialog's selection.
		/// </summary>
		public int SelectedCraftIndex
		{
			get { return _parentViewController.SelectedCraftIndex; }
		}

		public void OnElementSelected(int index)
		{
			_parentViewController.SelectCraft(index);
		}

		public void DeselectCurrentElement()
		{
			// Passes -1 to the parent as its sign for "no recipe selected".
			_parentViewController.SelectCraft(-1);
		}

		public void DismissDialog()
		{
			_parentViewController.Dismiss();
		}

		#region ICollectionViewDataProvider

		public int GetElementsCount()
		{
			return _crafts.Count;
		}

		public string GetElementName(int index)
		{
			return kRowPrefab;
		}

		public string GetStandinName(int index)
		{
			return kRowPrefab;
		}

		/// <summary>
		/// Every row is fixed at 600 by 120. The minimum size is the same and both flexible values
		/// are 0, so rows never stretch.
		/// </summary>
		public Size GetElementSize(int index)
		{
			return new Size(600, 120);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(600, 120);
		}

		public int GetElementFlexibleWidth(int index)
		{
			return 0;
		}

		public int GetElementFlexibleHeight(int index)
		{
			return 0;
		}

		#endregion

		#region ICollectionElementCallbackSubscriber

		/// <summary>
		/// A row shown again stops what it ran for its last recipe first.
		/// </summary>
		public void OnSetupElement(ICollectionViewElement element)
		{
			// Assumes every element made from the row prefab is a CookingRowView; any other
			// element type throws here.
			var row = (CookingRowView)element;
			row.Cleanup();
			// element.Index selects the craft. With 4 crafts, indexes run from 0 to 3, matching
			// GetElementsCount.
			row.Configure(new CookingRowViewConfig { controller = this, craftMessage = _crafts[element.Index] });
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
			((CookingRowView)element).Cleanup();
		}

		#endregion
	}
}
