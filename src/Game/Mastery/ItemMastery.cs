/*
 * Holds one item's mastery threshold and reward descriptor, both filled from an
 * ItemMasteryMessage. The constructor calls LoadFromProtobufMessage, and calling it again replaces
 * both values.
 */
using System;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Items;

namespace Belsavel.Game.Mastery
{
	[Serializable]
	class ItemMastery : IItemMastery
	{
		public ItemMastery(ItemMasteryMessage itemMasteryMessage)
		{
			LoadFromProtobufMessage(itemMasteryMessage);
		}
		
		public int MasteryThreshold
		{
			get;
			private set;
		}
		
		public ItemMasteryRewardDescriptor RewardInfo
		{
			get;
			private set;
		}
		
		public void LoadFromProtobufMessage(ItemMasteryMessage protobufMessage)
		{
			MasteryThreshold = protobufMessage.masteryThreshold;
			RewardInfo = new ItemMasteryRewardDescriptor(protobufMessage);
		}
	}
}
