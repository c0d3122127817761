using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
	/// <summary>
	/// The queue of crafts shared by the appliances, slot by slot.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class GlobalCraftQueueMessage : ProtobufMessage
	{
	}
}
