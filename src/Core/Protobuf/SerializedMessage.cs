using System;
using ProtoBuf;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// A message in its serialized form under its key, such as a game context entry or a change
	/// event on its way to the server.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SerializedMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string key;
		[ProtoMember(2)]
		public byte[] data;

		public SerializedMessage()
		{
		}

		public SerializedMessage(ISerializableByteArray message)
		{
			key = message.GetSerializationKey();
			data = message.Serialize();
		}
	}
}
