/*
 * Protobuf record of one mastery level's threshold and reward values; ItemMasteryLevelMap wraps
 * each one in an ItemMastery. The ProtoMember numbers are the wire tags, so renumbering breaks
 * reading stored data.
 */
using System;
using ProtoBuf;

using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContract]
	public class ItemMasteryMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int masteryLevel;
		
		[ProtoMember(2)]
		public int masteryThreshold;

		[ProtoMember(3)]
		public int rewardCash;

		[ProtoMember(4)]
		public int rewardFavorPoints;

		[ProtoMember(5)]
		public int rewardExperience;

		[ProtoMember(6)]
		public int rewardItemId;

		[ProtoMember(7)]
		public int rewardCraftIncomePercent;

		[ProtoMember(8)]
		public int rewardCraftMaturityPercent;
	}
}
