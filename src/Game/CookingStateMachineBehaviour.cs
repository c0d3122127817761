/*
 * Adds per-state presentation to a cooking cell from CookingStateData: an effect prefab, tap
 * audio, a tappable CTA, an item animator trigger and an entry sound. Nothing is set up until a
 * Configure overload has stored the data. OnStateEnter initializes if already configured;
 * otherwise OnStateUpdate does so on the first update after configuration. While initialized,
 * order board speed-up, discard and submit events re-show the CTA. Exit or destruction removes the
 * listeners, the effect and the CTA.
 */
using Belsavel.Audio;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Game.Crafting;
using Belsavel.Game.OrderBoard;
using UnityEngine;

namespace Belsavel.Game
{
	public class CookingStateMachineBehaviour : CraftStateMachineBehaviour, 
		IConfigurable<CookingStateMachineData>,
		IConfigurable<CookingStateData>
	{
		private bool _isConfigured;
		private bool _isInitialized;

		public CTATappableBehaviour CTA { get; private set; }

		[SerializeField]
		private CookingStateData _stateData;
		public CookingStateData StateData { get { return _stateData; } set { _stateData = value; } }

		public void Configure(CookingStateMachineData data)
		{
			// Picks the entry in the machine data matching this behaviour's current StateData,
			// then stores it as the direct overload does.
			var stateData = data.StateDataForTarget(StateData);
			Configure(stateData);
		}	

		public void Configure(CookingStateData data)
		{
			_stateData = data;
			_isConfigured = true;
		}

		private GameObject _ctaContainer;
		private GameObject _particlesInstance;

		/// <summary>
		/// Static, so one hook serves every instance. ShowCTA passes the configured CTA data
		/// through it; the default is a NullHook.
		/// </summary>
		public static IHook<CookingStateMachineBehaviour, CTAData> ctaHook = new NullHook<CookingStateMachineBehaviour, CTAData>();

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (!_isConfigured)
				return;

			Initialize();
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (_isInitialized || !_isConfigured)
				return;

			Initialize();
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Cleared before CleanUp so an effect prefab that finishes loading later is destroyed
			// by its callback instead of kept.
			_isInitialized = false;
			CleanUp();
		}

		void OnDestroy()
		{
			CraftCellBehaviour.RemoveComponent<Audio.AudioOnObjectTapEnded>();
			CleanUp();
		}
		

		void CleanUp()
		{
			RemoveListeners();
			Destroy(_particlesInstance);

			if (CTA != null)
			{
				CTA.HideCTA();
				Destroy(_ctaContainer);
			}
		}

		void AddListeners()
		{
			OrderBoardManager.Instance.OrderboardHasSpeedUp += HandleOrderboardChanged;
			OrderBoardManager.Instance.OrderboardHasDiscarded += HandleOrderboardChanged;
			OrderBoardManager.Instance.OrderboardHasSubmitted += HandleOrderboardChanged;
		}

		void RemoveListeners()
		{
			OrderBoardManager.Instance.OrderboardHasSpeedUp -= HandleOrderboardChanged;
			OrderBoardManager.Instance.OrderboardHasDiscarded -= HandleOrderboardChanged;
			OrderBoardManager.Instance.OrderboardHasSubmitted -= HandleOrderboardChanged;
		}

		void HandleOrderboardChanged()
		{
			ShowCTA();
		}

		/// <summary>
		/// The flag is set first so the effect callback keeps its object and OnStateUpdate won't
		/// repeat this. The audio component is added before SetupAudioOnTap, and the CTA is created
		/// before ShowCTA, because both return early when their component is missing.
		/// </summary>
		void Initialize()
		{
			_isInitialized = true;

			InstantiateEffectPrefab();
			CraftCellBehaviour.GetOrAddComponent<AudioOnObjectTapEnded>();
			SetupAudioOnTap();
			
			_ctaContainer = CellCenter.AddChild("CTA");
			CTA = _ctaContainer.GetOrAddComponent<CTATappableBehaviour>();

			ShowCTA();

			SetItemAnimatorTrigger();
			PlaySoundEffect();
			AddListeners();
		}

		void InstantiateEffectPrefab()
		{
			if (string.IsNullOrEmpty(StateData.effectPrefab))
				return;
			
			GameObject itemGameObjectParent = CellCenter.gameObject;
			PrefabLoader.InstantiateOnObject(itemGameObjectParent, StateData.effectPrefab, delegate(GameObject obj)
			{
				// The state may have been left before the effect came.
				if (!_isInitialized)
				{
					Destroy(obj);
					return;
				}
				_particlesInstance = obj;
				_particlesInstance.transform.localPosition = Vector3.up*0.5f;
				_particlesInstance.SetLayerRecursively(Cell.kCellLayerName);
			});
		}

		/// <summary>
		/// Does nothing when the hooked CTA data has no state name, the CTA isn't created yet, or
		/// the craft cell is gone. Otherwise it shows the CTA for that state at the data's offset.
		/// </summary>
		public void ShowCTA()
		{
			var ctaData = ctaHook.GetValue(this, StateData.ctaData);
			if (string.IsNullOrEmpty(ctaData.stateName))
				return;
			
			if (CTA == null)
				return;

			if (CraftCellBehaviour == null)
				return;

			CTA.ShowTappableCTAForState(ctaData.stateName, CraftCellBehaviour.gameObject);
			CTA.transform.localPosition = ctaData.offset;
		}
		
		void SetupAudioOnTap()
		{
			if (CraftCellBehaviour == null)
				return;
			
			var audioOnObjectTap = CraftCellBehaviour.GetComponent<AudioOnObjectTapEnded>();
			if (audioOnObjectTap == null)
				return;

			audioOnObjectTap.AudioFilename = StateData.soundData.tapSound;
		}

		/// <summary>
		/// If the cell's item hasn't loaded yet, the trigger is skipped for this entry.
		/// </summary>
		void SetItemAnimatorTrigger()
		{
			if (string.IsNullOrEmpty(StateData.itemAnimatorTrigger))
			{
				return;
			}
			else if (Cell.item.LoadedItem == null)
			{
				return;
			}

			var itemAnimator = Cell.item.LoadedItem.GetComponent<Animator>();
			if (itemAnimator == null)
			{
				return;
			}
			itemAnimator.SetTrigger(StateData.itemAnimatorTrigger);
		}

		void PlaySoundEffect()
		{
			if (string.IsNullOrEmpty(StateData.soundData.sfxOnStateEnter))
				return;

			AudioController.Instance.PlaySFX(StateData.soundData.sfxOnStateEnter, 1f, 0);
		}
	}
}
