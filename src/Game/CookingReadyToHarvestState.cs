/*
 * Shows the finished product as a model on the cell's item while the ready-to-harvest animator
 * state is active. On enter it subscribes to CellItemLoaded and loads the food; each later item
 * load loads it again, so the food follows a replaced item model. Exit unsubscribes and RemoveFood
 * destroys the model.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Items;

namespace Belsavel.Game
{
	public class CookingReadyToHarvestState : CraftStateMachineBehaviour 
	{
		GameObject _food;
		ItemInstantiator _instantiator;
		Transform _foodAnchor;
		int _foodItemId;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Cell.CellItemLoaded += OnCellItemLoaded;
			_foodItemId = CraftCellBehaviour.SecondaryItemId;
			LoadFood();
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Cell.CellItemLoaded -= OnCellItemLoaded;
			RemoveFood();
		}

		void OnDestroy()
		{
			RemoveFood();
			if (_instantiator != null)
			{
				Destroy(_instantiator);
				_instantiator = null;
			}

			if (Cell != null)
			{
				Cell.CellItemLoaded -= OnCellItemLoaded;
			}
		}

		void RemoveFood()
		{
			if (_food != null)
			{
				Destroy(_food);
				_food = null;
			}
			_foodItemId = 0;
		}

		/// <summary>
		/// The anchor is found once and cached. The ItemInstantiator is added only together with
		/// it, so without a TransformHolder no food can be instantiated.
		/// </summary>
		void UpdateAnchor()
		{
			if (_foodAnchor == null)
			{
				var holder = Cell.item.gameObject.GetComponentInChildren<TransformHolder>();
				if (holder != null)
				{
					_foodAnchor = holder.transformRef;
					_instantiator = _foodAnchor.gameObject.AddComponent<ItemInstantiator>();
				}
			}
		}

		void LoadFood()
		{
			UpdateAnchor();
			if (_foodItemId == 0)
				return;
			if (_food != null)
				Destroy(_food);
			if (!ShouldInstantiateFood(_foodItemId))
				return;
			_instantiator.InstantiateItem(_foodItemId, delegate(GameObject newObject)
			{
				_food = newObject;
				_food.transform.parent = _foodAnchor;
				_food.transform.localPosition = Vector3.zero;
				_food.SetLayerRecursively(Cell.kCellLayerName);
			});
		}

		/// <summary>
		/// Ingredients get no model, and neither do ids missing from the item data.
		/// </summary>
		bool ShouldInstantiateFood(int foodItemId)
		{
			if (_instantiator == null)
				return false;
			
			var itemMessage = AppItemMessage.LoadById(foodItemId);
			if (itemMessage == null)
				return false;
			return !itemMessage.IsIngredient;
		}

		
		void OnCellItemLoaded(Cell cell)
		{
			LoadFood();
		}
	}
}
