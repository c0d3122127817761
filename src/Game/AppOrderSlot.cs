using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.OrderBoard;
using Belsavel.Rewards;

namespace Belsavel.Game
{
	/// <summary>
	/// An order on the board: its slot message, the rewards it gives, and what the board says of
	/// it. A change of its ready time or of what it has been given is kept in the message.
	/// </summary>
	public class AppOrderSlot
	{
		private readonly SingleOrderSlotMessage _message;
		private readonly IOrderSlotDataSource _dataSource;

		public AppOrderSlot(SingleOrderSlotMessage message, IOrderSlotDataSource dataSource)
		{
			_message = message;
			_dataSource = dataSource;
			Rewards = message.rewards == null ? new List<IReward>() : RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(message.rewards);
			ItemRequirements = message.ticketInfos.ConvertAll(info => new AppOrderRequiredItem(info));
		}

		public int Id
		{
			get { return _message.id; }
		}

		public string Name
		{
			get { return _message.name; }
		}

		public long StartTime
		{
			get { return _message.startTime; }
		}

		public long ReadyTime
		{
			get { return _message.readyTime; }
			set { _message.readyTime = value; }
		}

		public long Cooldown
		{
			get { return _dataSource.GetCooldownForSlot(Id); }
		}

		public List<IReward> Rewards { get; private set; }

		public List<AppOrderRequiredItem> ItemRequirements { get; private set; }

		public List<IReward> LootRewards
		{
			get { return _dataSource.GetLootRewards(Id); }
		}

		public int PartialCompleteFavorCost
		{
			get { return _dataSource.GetPartialCompleteFavorCost(Id); }
		}

		public int SpeedUpCost
		{
			get { return _dataSource.GetFavorCostToSpeedUpSlot(Id); }
		}

		/// <summary>
		/// The gems to end the whole cooldown: the discard price after a discard, else the submit
		/// price.
		/// </summary>
		public int BaseFavorSpeedupCost
		{
			get
			{
				return ReadyTime - StartTime == AppConstants.Instance.OrderBoardDiscardSlotCooldown
					? AppConstants.Instance.OrderBoardSpeedupDiscardFavorCost
					: AppConstants.Instance.OrderBoardSpeedupSubmitFavorCost;
			}
		}

		public bool CanComplete()
		{
			return _dataSource.CanCompleteSlot(Id);
		}
	}
}
