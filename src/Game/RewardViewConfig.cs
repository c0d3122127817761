/*
 * A struct holding the image URL, amount text and info text for a reward view.
 */
namespace Belsavel.Game
{
	public struct RewardViewConfig 
	{
		public string rewardImageURL;

		public string rewardAmountText;

		public string rewardInfoText;
	}
}
