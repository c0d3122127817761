using System.Collections.Generic;
using Belsavel.UI;

namespace Belsavel.Social
{
	/// <summary>
	/// The rows of one list of the social screen, and what its button does with the selected ones.
	/// </summary>
	public interface ISocialCollectionDataSource : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		ISocialSelectionDelegate SelectionDelegate { get; set; }

		string ExecuteButtonText { get; }

		void SelectAll(HashSet<string> selectedItems);

		/// <summary>
		/// False when the screen should close.
		/// </summary>
		bool OnExecuteTapped(HashSet<string> selectedItems);
	}
}
