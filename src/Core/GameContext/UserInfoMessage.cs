using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// The user's standing: level, experience, the two currencies and happiness, and until when the
	/// HUD offers the Facebook login bonus.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserInfoMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int level;
		[ProtoMember(2)]
		public int experience;
		[ProtoMember(3)]
		public int cash;
		[ProtoMember(4)]
		public int favorPoints;
		[ProtoMember(5)]
		public float happiness;
		[ProtoMember(6)]
		public long fbHUDDismissTime;
	}
}
