using UnityEngine;
using Belsavel.Rewards;

namespace Belsavel.Game
{
    public class AppInteractiveRewardPositionFinder : IInteractiveRewardPositionFinder
    {
        public AppInteractiveRewardPositionFinder() : base()
        {
        }
        
        /// <summary>
        /// Returns a random spot within the rect centred on its position, laid out in x and z.
        /// </summary>
        public Vector3 PositionForReward(IReward reward, Rect rect)
        {
            float xFactor = UnityEngine.Random.Range(0.0f, 1.0f);
            float yFactor = UnityEngine.Random.Range(0.0f, 1.0f);
            
            // Reward Position
            Vector3 result = new Vector3();
            // The rect's y becomes world z; a rect at (4, 6) sized 2 by 2 gives x in 3..5 and z
            // in 5..7.
            result.x = rect.position.x;
            result.y = 0.0f;
            result.z = rect.position.y;
            
            // spread the rewards around the thing, but keep them in the rect
            result.x += xFactor * rect.width - rect.width / 2.0f;
            result.z += yFactor * rect.height - rect.height / 2.0f;
            
            return result;
        }
    }
}
