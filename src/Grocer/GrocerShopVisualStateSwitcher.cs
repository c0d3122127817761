/*
 * Shows the object that matches a grocer shop's state. GrocerShopInitialized applies the shop's
 * current state, then follows its StateChanged event until this component is destroyed. stateTypes
 * and gameObjectsForState are paired by index.
 */
using System;
using UnityEngine;
using TypeReferences;


namespace Belsavel.Grocer
{
	public class GrocerShopVisualStateSwitcher : MonoBehaviour
	{
		public GameObject[] gameObjectsForState = new GameObject[0];
		[ClassExtends(typeof(GrocerStateMachineBehaviour))]
		public ClassTypeReference[] stateTypes;
		private Belsavel.Game.GrocerShopBehaviour _grocerShopBehaviour;
		
		public void GrocerShopInitialized(Belsavel.Game.GrocerShopBehaviour grocerShop)
		{
			_grocerShopBehaviour = grocerShop;
			SetState(_grocerShopBehaviour.CurrentStateType);
			_grocerShopBehaviour.StateChanged += HandleStateChanged;
		}

		void OnDestroy()
		{
			// Only unsubscribes if GrocerShopInitialized was called.
			if (_grocerShopBehaviour != null) 
				_grocerShopBehaviour.StateChanged -= HandleStateChanged;
		}

		void HandleStateChanged (Type stateType)
		{
			SetState(stateType);
		}

		/// <summary>
		/// With states [A, B] and objects [x, y, z], state B makes only y active. If no state type
		/// matches, index stays -1 and every object is deactivated.
		/// </summary>
		public void SetState(Type stateType)
		{
			int index = -1;
			for (int i = 0; i < stateTypes.Length; i++)
			{
				if (stateTypes[i].Type == stateType) {
					index = i;
					break;
				}
			}
			
			for(int i = 0; i < gameObjectsForState.Length; ++i)
			{
				bool active = (i == index);
				gameObjectsForState[i].SetActive(active);
			}
		}

	}
}
