/*
 * Holds per-state settings for the cooking state machine, covering the idle, crafting and
 * ready-to-harvest states. Each state has an effect prefab, an item animator trigger, a
 * call-to-action state and offset, and sounds. The constructor fills in defaults, and
 * StateDataForTarget swaps a state's data for the asset entry with the same config id.
 */
using UnityEngine;

namespace Belsavel.Game.Crafting
{
    [System.Serializable]
    public class CookingStateData
    {
        public string effectPrefab;
        public string itemAnimatorTrigger;
        public CTAData ctaData = new CTAData();
        public SFXData soundData = new SFXData();
        /// <summary>
        /// Serialized but private behind a read-only property, so it is saved with the asset while
        /// other classes can only read it.
        /// </summary>
        [SerializeField] string _configId;
        public string ConfigId { get { return _configId; } }
        public CookingStateData(string configId)
        {
            _configId = configId;
        }
    }

    [System.Serializable]
    public class CTAData
    {
        public string stateName;
        public Vector3 offset;
    }

    [System.Serializable]
    public class SFXData
    {
        public string tapSound;
        public string sfxOnStateEnter;
    }

    [CreateAssetMenu()]
    public class CookingStateMachineData : ScriptableObject
    {
        public CookingStateData idleStateData;
        public CookingStateData craftingStateData;
        public CookingStateData readyToHarvestStateData;

        /// <summary>
        /// Values saved in an asset replace these defaults once Unity deserializes it, so the
        /// defaults show on new assets and ones made with CreateInstance.
        /// </summary>
        public CookingStateMachineData()
        {
            idleStateData = new CookingStateData("idle"); //- IdleState
            idleStateData.ctaData.stateName = "CookingIdleState";
            idleStateData.ctaData.offset = new Vector3(0f, 1.5f, 0f);
            idleStateData.soundData.tapSound = "sfx_tap_oven.ogg";
            craftingStateData = new CookingStateData("crafting"); //- CraftingState
            craftingStateData.effectPrefab = "cookingstate_oven_smoke";
            craftingStateData.soundData.sfxOnStateEnter = "sfx_start_cook.ogg";
            craftingStateData.soundData.tapSound = "sfx_baking.ogg";
            readyToHarvestStateData = new CookingStateData("readyToHarvest"); //- GetReadyToHarvestState
            readyToHarvestStateData.ctaData.stateName = "CookingReadyToHarvestState";
            readyToHarvestStateData.ctaData.offset = new Vector3(0f, 1.5f, 0f);
            readyToHarvestStateData.soundData.tapSound = "sfx_collect_cooking.ogg";
            readyToHarvestStateData.soundData.sfxOnStateEnter = "sfx_recipe_complete.ogg";
        }

        /// <summary>
        /// Matching is by config id, not reference; e.g. a target with id "crafting" gets
        /// craftingStateData back, and an id that matches none returns the target unchanged.
        /// </summary>
        public CookingStateData StateDataForTarget(CookingStateData target)
        {
            if (target.ConfigId == idleStateData.ConfigId)
            {
                return idleStateData;
            }
            else if (target.ConfigId == craftingStateData.ConfigId)
            {
                return craftingStateData;
            }
            else if (target.ConfigId == readyToHarvestStateData.ConfigId)
            {
                return readyToHarvestStateData;
            }
            return target;

        }
    }
}
