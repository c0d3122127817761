using Belsavel.UI;

namespace Belsavel
{
	/// <summary>
	/// A dialog that its view manager keeps once dismissed, to show again.
	/// </summary>
	public class ReusableDialog : ReusableView
	{
	}
}
