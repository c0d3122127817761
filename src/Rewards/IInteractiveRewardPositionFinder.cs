using UnityEngine;

namespace Belsavel.Rewards
{
	/// <summary>
	/// Where on the board a reward to pick up lies, within a rectangle of the ground (x, z).
	/// </summary>
	public interface IInteractiveRewardPositionFinder
	{
		Vector3 PositionForReward(IReward reward, Rect rect);
	}
}
