/*
 * Serves one row per entry, all from the same prefab and the same fixed size; subclasses set up
 * each row, act on the button and map an entry to the social id that selection keys on.
 */
using System.Collections.Generic;
using Belsavel.UI;

namespace Belsavel.Social
{
	/// <summary>
	/// A list of the social screen whose rows are one prefab, each of a social id.
	/// </summary>
	public abstract class SocialListDataSource<TEntry> : ISocialCollectionDataSource
	{
		/// <summary>
		/// Kept as given; subclasses index it by the element's index.
		/// </summary>
		protected readonly List<TEntry> _entries;
		private readonly string _cellPrefab;

		protected SocialListDataSource(List<TEntry> entries, string cellPrefab)
		{
			_entries = entries;
			_cellPrefab = cellPrefab;
		}

		public ISocialSelectionDelegate SelectionDelegate { get; set; }

		public abstract string ExecuteButtonText { get; }

		protected abstract string SocialId(TEntry entry);

		public abstract bool OnExecuteTapped(HashSet<string> selectedItems);

		public abstract void OnSetupElement(ICollectionViewElement element);

		public void SelectAll(HashSet<string> selectedItems)
		{
			// Adds every entry's id to the caller's set; an id already there is not added twice.
			_entries.ForEach(entry => selectedItems.Add(SocialId(entry)));
		}

		public int GetElementsCount()
		{
			return _entries.Count;
		}

		public string GetElementName(int index)
		{
			return _cellPrefab;
		}

		public string GetStandinName(int index)
		{
			return _cellPrefab;
		}

		/// <summary>
		/// Every row is 440 by 100 and does not stretch, as both flexible sizes are 0.
		/// </summary>
		public Size GetElementSize(int index)
		{
			return new Size(440f, 100f);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(440f, 100f);
		}

		public int GetElementFlexibleWidth(int index)
		{
			return 0;
		}

		public int GetElementFlexibleHeight(int index)
		{
			return 0;
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
		}
	}
}
