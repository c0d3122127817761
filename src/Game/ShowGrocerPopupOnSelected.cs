/*
 * When a tap ends on this object, builds a grocer view from the shop's reordered shared model and
 * presents it immediately.
 */
using UnityEngine;

namespace Belsavel.Game
{
	using Core;
	using Grocer;
    using InputHandling;

	[RequireComponent(typeof(GrocerShopBehaviour))]
	public class ShowGrocerPopupOnSelected : MonoBehaviour
	{
		GrocerShopBehaviour _behaviour;
		
		void Awake()
		{
			_behaviour = gameObject.GetRequiredComponent<GrocerShopBehaviour>();
		}
		
		void OnObjectTapEnded(Belsavel.InputHandling.TappableObject tappableObject)
		{
			GrocerInventoryModel model = _behaviour.GetReorderedSharedGrocerModel();   
			// The same model is passed as both of the first two constructor arguments.
			GrocerViewController controller = new GrocerViewController(model, model, false);
			GrocerViewController.Present(controller, Belsavel.UI.ViewPresentation.Immediate);
		}
	}
}
