/*
 * Carries one reward's amounts as protobuf fields 1 to 6, read through properties; the default
 * reward factory makes a reward for each positive amount or nonzero id.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Rewards
{
	/// <summary>
	/// A reward as the content and the server describe it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class RewardDescriptor : ProtobufMessage, IRewardDescriptor
	{
		[ProtoMember(1)]
		public int cash;
		[ProtoMember(2)]
		public int experience;
		[ProtoMember(3)]
		public int itemId;
		[ProtoMember(4)]
		public int itemQuantity;
		[ProtoMember(5)]
		public int favorPoints;
		[ProtoMember(6)]
		public int unlockCraftId;

		public int Cash { get { return cash; } set { cash = value; } }
		public int Experience { get { return experience; } set { experience = value; } }
		public int ItemId { get { return itemId; } set { itemId = value; } }
		public int ItemQuantity { get { return itemQuantity; } set { itemQuantity = value; } }
		/// <summary>
		/// It has no proto member number, so the message does not carry it; it stays true unless
		/// set, and false makes the item reward show the item without storing it.
		/// </summary>
		public bool ApplyItemReward { get; set; } = true;
		public int FavorPoints { get { return favorPoints; } }
		public int UnlockCraftId { get { return unlockCraftId; } }
	}
}
