using System;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// Names the IChangeEventWrapper class that carries this change event to the server.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ChangeEventWrapperAttribute : Attribute
	{
		public readonly Type wrapperType;

		public ChangeEventWrapperAttribute(Type wrapperType)
		{
			this.wrapperType = wrapperType;
		}
	}
}
