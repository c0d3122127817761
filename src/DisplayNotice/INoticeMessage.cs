/*
 * A display notice message plus the namespace-qualified class name of its controller.
 */
using System;

namespace Belsavel.DisplayNotice
{
	public interface INoticeMessage
	{
		DisplayNoticeMessage DisplayNotice { get; }

		String ControllerNamespaceAndClassName { get; }
	}
}
