namespace Belsavel.UI
{
	/// <summary>
	/// How the elements of a collection view may be selected.
	/// </summary>
	public class CollectionElementSelector
	{
		public bool AllowDeselection = true;
		public bool AllowMultiselection;
	}
}
