using System;

namespace Belsavel
{
	/// <summary>
	/// Marks a message whose protobuf contract comes from its template base class, such as
	/// ProtobufDictionary: field 1 holds its data. With dynamicType, each value carries its own type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ProtoContractTemplateAttribute : Attribute
	{
		public readonly bool dynamicType;

		public ProtoContractTemplateAttribute() : this(false)
		{
		}

		public ProtoContractTemplateAttribute(bool dynamicType)
		{
			this.dynamicType = dynamicType;
		}
	}
}
