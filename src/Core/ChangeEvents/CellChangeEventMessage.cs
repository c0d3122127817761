using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// The part of a change event that names the board cell it acts on.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CellChangeEventMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public ulong cellId;

		public CellChangeEventMessage()
		{
		}

		public CellChangeEventMessage(ulong cellId)
		{
			this.changeEventMessage = new ChangeEventMessage();
			this.cellId = cellId;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
