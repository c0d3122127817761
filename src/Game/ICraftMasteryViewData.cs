/*
 * Data for a craft mastery view: item name and thumbnail, current and next level icons, current
 * level, progress and next threshold.
 */
namespace Belsavel.Game
{
    public interface ICraftMasteryViewData
    {
        string ItemName { get; }
        
        string ItemThumbnail { get; }
        
        string MasteryCurrentLevelIcon { get; }
        
        string MasteryNextLevelIcon { get; }
        
        int MasteryCurrentLevel { get; }
        
        int MasteryCurrentProgress { get; }
        
        int MasteryNextThreshold { get; }
        
        /// <summary>
        /// Rewards come as four string arrays of names, images, amounts and descriptions, so
        /// amounts arrive as text.
        /// </summary>
        string[] MasteryRewardNames { get; }
        
        string[] MasteryRewardImages { get; }
        
        string[] MasteryRewardAmounts { get; }
        
        string[] MasteryRewardDescriptions { get; }
    }
}
