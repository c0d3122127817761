using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// One action of a tutorial step: the action's class by its full name, and what it works on.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class TutorialActionMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string actionClassName;
		[ProtoMember(2)]
		public ulong cellId;
		[ProtoMember(3)]
		public TutorialActionCraftInfoMessage craftInfo;
		/// <summary>
		/// Seconds after which the action's dialog lets the tutorial go on; with none, only its
		/// dismissal does.
		/// </summary>
		[ProtoMember(4)]
		public float autoAdvanceTime;
	}

	/// <summary>
	/// The craft that an action shows or starts, or the item and the quantity that it asks for.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class TutorialActionCraftInfoMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int craftId;
		[ProtoMember(2)]
		public int itemId;
		[ProtoMember(3)]
		public int quantity;
	}
}
