/*
 * Implements IReward as a cook-time mastery reward whose count is a rounded percentage given at
 * construction. Apply does nothing, the sprite and text members return fixed values, and the
 * interactive sprite reuses the plain one.
 */
using Belsavel.Core;
using Belsavel.Rewards;
using Belsavel.Game;

#pragma warning disable

namespace Belsavel.Game
{
    public class RecurringMaturityReward : IReward
    {
        /// <summary>
        /// Assigned once by the constructor and read only by Count.
        /// </summary>
        private Belsavel.Core.IntPercent _rewardPercent = null;
        
        // constructor
        public RecurringMaturityReward(Belsavel.Core.IntPercent rewardPercent) 
        {
            _rewardPercent = rewardPercent;
        }
        
        // methods
        public void Apply()
        {
        }
        
        public string DisplaySpriteName()
        {
            return "icon_timer_small.png";
        }
        
        
        public string DisplayInteractiveSpriteName()
        {
            return this.DisplaySpriteName();
        }
        
        public string DisplayText()
        {
            return Belsavel.Game.AppSharedStrings.MasteryRewardCookTimeDisplayText;
        }
        
        public int Count()
        {
            // Reports the percentage as a whole number through RoundedValue rather than the raw
            // percent.
            return _rewardPercent.RoundedValue;
        }
        
        /// <summary>
        /// The setter discards its value, so the getter keeps returning the same fixed string.
        /// </summary>
        public string InteractiveSoundName
        {
            get
            {
                return "TODO";
            }
            set
            {
            }
        }
        
        public string DisplaySpriteNameLarge
        {
            get
            {
                return "TODO";
            }
            set
            {
            }
        }
        
        public int RewardPositionCategory()
        {
            return 0;
        }
        
    }
    
}
