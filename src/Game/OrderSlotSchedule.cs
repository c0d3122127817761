/*
 * Maps player levels to order slot counts read from a protobuf dictionary, and answers both the
 * slot count at a level and the next listed level.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Core;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoContractTemplate]
    public class OrderSlotScheduleDictionaryMessage : ProtobufDictionary<int, int>
    {
    }
}

namespace Belsavel.Game.OrderBoard
{
    public class OrderSlotSchedule : GameContextModel<OrderSlotScheduleDictionaryMessage, OrderSlotSchedule>
    {
        /// <summary>
        /// Takes the value of the largest key from 1 up to the level, defaulting to 1: with {3:2,
        /// 8:3}, level 5 gives 2 and level 2 gives 1.
        /// </summary>
        public int GetDataForLevel(int level)
        {
            var startLevelIndex = 0;
            var numSlots = 1;

            foreach(int i in Data.data.Keys)
            {
                if (i > startLevelIndex && i <= level)
                {
                    startLevelIndex = i;
                    numSlots = Data.data[i];
                }
            }

            return numSlots;
        }

        /// <summary>
        /// Walks keys from the end backwards and stops at the first key not above currentLevel.
        /// With keys enumerated in ascending order, it returns the smallest key above the level:
        /// keys 1, 5, 10 with level 6 give 10, and level 12 gives 0.
        /// </summary>
        public int GetNextUnlockLevel(int currentLevel)
        {
            var nextUnlockLevel = 0;

            var levelKeys = new List<int>();

            foreach(var level in Data.data.Keys)
            {
                levelKeys.Add(level);
            }

            for(var i = levelKeys.Count - 1; i >= 0; i--)
            {
                var key = levelKeys[i];

                if(key > currentLevel)
                {
                    nextUnlockLevel = key;
                }
                else
                {
                    break;
                }
            }

            return nextUnlockLevel;
        }
    }
}
