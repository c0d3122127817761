using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.UI
{
	/// <summary>
	/// The intro dialog of a quest: its guide picture and text, how long after the quest starts it
	/// shows, and whether it shows by itself.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class IntroViewMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public bool mandatory;
		[ProtoMember(2)]
		public float delay;
		[ProtoMember(3)]
		public string image;
		[ProtoMember(4)]
		public string text;
	}
}
