/*
 * A notice view that takes a notice message and presents itself by presentation type.
 */
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.DisplayNotice
{
	public interface INoticeViewController
	{
		void Present(ViewPresentation type);

		void SetNoticeMessage(INoticeMessage inputMessage);
	}
}
