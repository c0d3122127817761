using System;

namespace Belsavel
{
	/// <summary>
	/// The value that the server gives a message field when its data leaves the field out.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class S8ServerDefaultValueAttribute : Attribute
	{
		public readonly object value;

		public S8ServerDefaultValueAttribute(object value)
		{
			this.value = value;
		}
	}
}
