using System;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.ChangeEvents
{
	/// <summary>
	/// Carries a cell's change event to the server: the cell, and the event itself under its key.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CellChangeEvent : ProtobufMessage, IChangeEventWrapper<ICellChangeEvent>
	{
		[ProtoMember(1)]
		public CellChangeEventMessage cellChangeEventMessage;
		[ProtoMember(2)]
		public SerializedMessage changeEvent;

		public void SetChangeEvent(ICellChangeEvent changeEvent)
		{
			this.cellChangeEventMessage = changeEvent.CellChangeEventMessage;
			this.changeEvent = new SerializedMessage(changeEvent);
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return cellChangeEventMessage.ChangeEventMessage; }
		}
	}
}
