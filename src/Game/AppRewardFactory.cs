/*
 * Hooks the app into the shared reward system and decorates the rewards it builds. Initialize
 * registers this component with RewardFactoryManager and replaces the static unlock-craft hook, so
 * that applying an unlock-craft reward unlocks the craft through DiscoveryManager. Each request
 * for rewards is passed to the default factory. The returned list is sorted so that experience
 * rewards come first, and then each reward gets a collect sound and a large sprite name based on
 * its type. InitializeBeforeLogin calls Initialize, so registration can happen before login, and
 * the _isInitialized flag makes any later call a no-op.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.Initialization;
using Belsavel.Rewards;
using Belsavel.Game;

namespace Belsavel.Game
{
    public class AppRewardFactory : MonoBehaviour, IInitializable, IRewardFactory
    {
        const string kCashRewardAudio = "sfx_collect_coin.ogg";
        const string kXpRewardAudio = "sfx_collect_xp.ogg";
        const string kItemRewardAudio = "sfx_collect_doober.ogg";

        const string kCashRewardSpriteName = "icon_coin_256x256.png";

        bool _isInitialized = false;

        public AppRewardFactory() : base()
        {
        }
        
        // IInitializable
        public void Initialize()
        {
            // Without this guard, a second call would register the factory and set the hook again.
            if (_isInitialized)
            {
                return;
            }
            
            RewardFactoryManager.SetFactory(this);
            UnlockCraftReward.UnlockCraftRewardHook = ApplyAppUnlockCraftReward;
            _isInitialized = true;
        }
        
        public void InitializeBeforeLogin()
        {
            Initialize();
        }

        /// <summary>
        /// Initialization cannot fail here: there is never an error message, and the failed flag is
        /// always false.
        /// </summary>
        public string InitializeErrorMessage {
            get { return null; }
        }
        public bool InitializedFailed {
            get { return false; }
        }
        public bool IsInitialized {
            get { return _isInitialized; }
        }

        public List<IReward> MakeRewardsWithDescriptor(IRewardDescriptor descriptor)
        {
            // The list from the default factory is sorted in place and then changed in place, and
            // that same list is returned to the caller.
            List<IReward> rewards = RewardFactoryManager.GetDefaultFactory().MakeRewardsWithDescriptor(descriptor);
            // List.Sort is not stable, so rewards that compare as equal may not stay in the
            // default factory's order.
            rewards.Sort(CompareRewards);

            for (int i = 0; i < rewards.Count; i++)
            {
                AddSoundToReward(rewards[i]);
                AddLargeSpriteNameToReward(rewards[i]);
            }

            return rewards;
        }

        private void ApplyAppUnlockCraftReward(UnlockCraftReward reward)
        {
            DiscoveryManager.Instance.UnlockCraftIfNecessary(reward.CraftId);
        }
        
        /// <summary>
        /// Puts experience before cash and every other reward; every other pair counts as equal.
        /// </summary>
        public static int CompareRewards(IReward x, IReward y)
        {
            // Returning -1 puts x first. An ExperienceReward therefore moves ahead of every other
            // kind of reward.
            if (x is ExperienceReward && !(y is ExperienceReward))
            {
                return -1;
            }
            if (!(x is ExperienceReward) && y is ExperienceReward)
            {
                return 1;
            }
            return 0;
        }
        
        private void AddSoundToReward(IReward reward)
        {
            // Types other than the three listed get an empty string, which overwrites any sound
            // name the reward already had.
            string sound = string.Empty;

            if (reward is CashReward)
            {
                sound = kCashRewardAudio;
            }
            else if (reward is ExperienceReward)
            {
                sound = kXpRewardAudio;
            }
            else if (reward is ItemReward)
            {
                sound = kItemRewardAudio;
            }

            reward.InteractiveSoundName = sound;
        }

        private void AddLargeSpriteNameToReward(IReward reward)
        {
            string spriteName = string.Empty;

            // Only cash rewards get a large sprite. Every other reward has its large sprite name
            // set to empty.
            if (reward is CashReward)
            {
                spriteName = kCashRewardSpriteName;
            }

            reward.DisplaySpriteNameLarge = spriteName;
        }
    }
}
