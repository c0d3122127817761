/*
 * Holds one item's mastery entries keyed by level number, built from a per-level protobuf
 * dictionary. Looking up a missing level returns a NullItemMastery, with threshold 0 and an empty
 * reward, rather than throwing. GetMaxMasteryLevel reports the highest key plus one as a level
 * count.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Game.Mastery
{
// container for looking up IItemMastery from items' mastery levels
	[System.Serializable]
	class ItemMasteryLevelMap
	{
		Dictionary<int, IItemMastery> _itemMasteryPerLevel;
		int _maxMasteryLevel;
		
		public ItemMasteryLevelMap (ItemMasteryPerLevelDictionaryMessage protobufMessage)
		{
			LoadFromProtobufMessage (protobufMessage);
		}
		
		public void LoadFromProtobufMessage (ItemMasteryPerLevelDictionaryMessage protobufMessage)
		{
			_itemMasteryPerLevel = new Dictionary<int, IItemMastery> ();
			foreach (KeyValuePair<int, ItemMasteryMessage> entry in protobufMessage.data) {
				int masteryLevel = entry.Key;
				IItemMastery itemMastery = new ItemMastery (entry.Value);
				// Keeps the largest key seen; for keys {0,1,2} it ends at 2.
				_maxMasteryLevel = Math.Max (masteryLevel, _maxMasteryLevel);
				_itemMasteryPerLevel.Add (masteryLevel, itemMastery);
			}
		}

		public bool HasItemMasteryAtLevel (int masteryLevel)
		{
			return _itemMasteryPerLevel.ContainsKey (masteryLevel);
		}

		public IItemMastery GetItemMasteryAtLevel (int masteryLevel)
		{
			if (!this.HasItemMasteryAtLevel (masteryLevel)) {
				return new NullItemMastery ();
			}
			
			return _itemMasteryPerLevel [masteryLevel];
		}

		// 1-indexed number of masteryLevels, so 1 = 'max mastery level' is at mastery level 0
		public int GetMaxMasteryLevel ()
		{
			// Keys {0,1,2} give 3. An empty table gives 1, because the field starts at 0.
			return _maxMasteryLevel + 1;
		}
	}
}
