namespace Belsavel.UI
{
	/// <summary>
	/// Tells whether the element was put on or off by the player.
	/// </summary>
	public delegate void ElementSelectionCallback(ISelectableElement element, bool selected);

	/// <summary>
	/// An element of a collection view that the player can select.
	/// </summary>
	public interface ISelectableElement
	{
		bool Selected { get; set; }

		ElementSelectionCallback OnElementSelected { get; set; }
	}
}
