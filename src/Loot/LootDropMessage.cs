using System;
using Belsavel.Core.Protobuf;
using Belsavel.Rewards;
using ProtoBuf;

namespace Belsavel.Loot
{
	/// <summary>
	/// One drop of a loot entry: its id, how likely it is against the entry's other drops, and
	/// its reward.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LootDropMessage : ProtobufMessage, ILootDropMessage
	{
		[ProtoMember(1)]
		public int id;
		[ProtoMember(2)]
		public int weight;
		[ProtoMember(3)]
		public RewardDescriptor reward;

		public LootDropMessage BaseLootDrop()
		{
			return this;
		}

		public LootDropMessage GetLootDropReward()
		{
			return this;
		}

		public IRewardDescriptor getReward()
		{
			return reward;
		}
	}
}
