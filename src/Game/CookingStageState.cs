/*
 * Shows the food in one of up to four cooking stages while the craft runs, swapping the model as
 * elapsed time grows. OnStateEnter builds the product's stage prefab names from CookingStageList.
 * OnStateUpdate then finds the anchor, picks the stage for current progress and loads it only when
 * the name changes. The anchor and PrefabLoader persist across entries until OnDestroy, while the
 * food object is destroyed on exit.
 */
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using UnityEngine;
using Belsavel.Items;

namespace Belsavel.Game
{
	public class CookingStageState : CraftStateMachineBehaviour 
	{
		GameObject _food;

		List<string> _prefabNames;
		string _prefabName;
		Transform _foodAnchor;
		PrefabLoader _prefabLoader;

		/// <summary>
		/// Picks a stage from the elapsed share of total time. With four names, 30 elapsed and 90
		/// remaining, 4*30/120 gives index 1, the second stage. With 120 elapsed and 0 remaining,
		/// the result 4 is clamped to 3, the last stage. A zero total keeps index 0.
		/// </summary>
		string NextPrefabName()
		{
			if (_prefabNames.Count == 0)
			{
				return string.Empty;
			}

			int timeRemaining = CraftCellBehaviour.CraftTimeRemaining;
			int timeElapsed = CraftCellBehaviour.CraftTimeElapsed;
			int i = 0;
			if (timeRemaining + timeElapsed > 0)
			{
				// We need to be conservative on rounding errors to ensure we 
				// never get an index out of bounds, so we round down here.
				// Then round the whole thing together to make sure it doesn't return as a float.
				i = _prefabNames.Count*timeElapsed / (timeRemaining + timeElapsed);
			}
			i = Mathf.RoundToInt(Mathf.Clamp(i, 0, _prefabNames.Count - 1));
			return _prefabNames[i];
		}

		/// <summary>
		/// Runs every update; comparing with the current name stops the same stage from reloading
		/// each frame.
		/// </summary>
		void UpdateFoodWithPrefabName(string prefabName)
		{
			if (prefabName.Equals(_prefabName))
				return;

			_prefabName = prefabName;
			LoadFood();
		}

		void UpdateAnchor()
		{
			if (_foodAnchor == null)
			{
				var holder = Cell.item.gameObject.GetComponentInChildren<TransformHolder>();
				if (holder != null)
				{
					_foodAnchor = holder.transformRef;

					if (_prefabLoader == null)
						_prefabLoader = _foodAnchor.gameObject.AddComponent<PrefabLoader>();
				}
			}
		}

		void LoadFood()
		{
			if (string.IsNullOrEmpty(_prefabName))
				return;

			// The previous stage is destroyed only inside the callback, so it stays visible until
			// the next one has loaded. Without a loader nothing is requested.
			if (_prefabLoader != null)
				_prefabLoader.InstantiateObject(_prefabName, delegate(GameObject newObject)
				{
					if (_food != null)
						Destroy(_food);
					
					_food = newObject;
					_food.transform.parent = _foodAnchor;
					_food.transform.localPosition = Vector3.zero;
					_food.SetLayerRecursively(Cell.kCellLayerName);
				});
		}

		void OnCellItemLoaded(Cell cell)
		{
			UpdateAnchor();
			
			if (_foodAnchor == null || string.IsNullOrEmpty(_prefabName))
				return;

			LoadFood();
		}

		void OnDestroy()
		{
			if (_prefabLoader != null)
			{
				Destroy(_prefabLoader);
				_prefabLoader = null;
			}

			if (Cell != null)
			{
				Cell.CellItemLoaded -= OnCellItemLoaded;
			}
		}
		
		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			UpdateAnchor();

			if (_foodAnchor == null || _prefabNames == null || _prefabNames.Count == 0)
				return;
			
			string prefabName = NextPrefabName();
			UpdateFoodWithPrefabName(prefabName);
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			int foodItemId = CraftCellBehaviour.SecondaryItemId;
			_prefabName = string.Empty;
			_prefabNames = new List<string>();
			Cell.CellItemLoaded += OnCellItemLoaded;
			CookingStageMessage cookingStageMessage = Singleton<CookingStageList>.Instance.LoadById(foodItemId);
			// Stages are listed only when stage data exists and time remains, and null or empty
			// names are skipped. The list therefore holds zero to four names, and an empty list
			// makes OnStateUpdate do nothing.
			if (cookingStageMessage != null && CraftCellBehaviour.CraftTimeRemaining > 0)
			{
				if (cookingStageMessage.PrefabNameStage1 != null && cookingStageMessage.PrefabNameStage1.Length > 0)
				{
					_prefabNames.Add(cookingStageMessage.PrefabNameStage1);
				}
				if (cookingStageMessage.PrefabNameStage2 != null && cookingStageMessage.PrefabNameStage2.Length > 0)
				{
					_prefabNames.Add(cookingStageMessage.PrefabNameStage2);
				}
				if (cookingStageMessage.PrefabNameStage3 != null && cookingStageMessage.PrefabNameStage3.Length > 0)
				{
					_prefabNames.Add(cookingStageMessage.PrefabNameStage3);
				}
				if (cookingStageMessage.PrefabNameStage4 != null && cookingStageMessage.PrefabNameStage4.Length > 0)
				{
					_prefabNames.Add(cookingStageMessage.PrefabNameStage4);
				}
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Cell.CellItemLoaded -= OnCellItemLoaded;

			if (_food != null)
			{
				Destroy(_food);
				_food = null;
			}
			_prefabName = null;
		}
	}
}
