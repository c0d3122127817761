using System.Collections.Generic;

namespace Belsavel.UI
{
	/// <summary>
	/// How the elements of a collection view may be selected, and which one is: -1 for none.
	/// </summary>
	public class CollectionElementSelector
	{
		public bool AllowDeselection = true;
		public bool AllowMultiselection;
		public int SelectedIndex = -1;

		/// <summary>
		/// Lets the selectable elements select: picking one puts the others off unless several may
		/// be on, and the one on stays on where it may not be put off.
		/// </summary>
		public void Attach(List<ICollectionViewElement> elements)
		{
			foreach (var element in elements)
			{
				var selectable = element as ISelectableElement;
				if (selectable == null)
				{
					continue;
				}
				selectable.Selected = element.Index == SelectedIndex;
				selectable.OnElementSelected = (selected, isOn) => {
					var index = ((ICollectionViewElement)selected).Index;
					if (isOn)
					{
						SelectedIndex = index;
						selected.Selected = true;
						if (!AllowMultiselection)
						{
							foreach (var other in elements)
							{
								var otherSelectable = other as ISelectableElement;
								if (otherSelectable != null && other.Index != index)
								{
									otherSelectable.Selected = false;
								}
							}
						}
					}
					else if (!AllowDeselection && index == SelectedIndex)
					{
						selected.Selected = true;
					}
					else if (index == SelectedIndex)
					{
						SelectedIndex = -1;
					}
				};
			}
		}
	}
}
