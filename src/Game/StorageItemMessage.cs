using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A storage building: how many ingredients it holds, and the building it is upgraded to, for
	/// coins.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class StorageItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int capacity;
		[ProtoMember(2)]
		public int upgradeItemId;
		[ProtoMember(3)]
		public int upgradeCost;
	}
}
