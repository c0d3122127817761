/*
 * Whenever a tap ends on this object, immediately presents a locked dialog built from the
 * GrocerShopBehaviour, which RequireComponent keeps on the object.
 */
using UnityEngine;

namespace Belsavel.Game
{
	using Core;
	using Grocer;
    using InputHandling;
    
	[RequireComponent(typeof(GrocerShopBehaviour))]
	public class ShowLockedDialogOnSelected : MonoBehaviour
	{
		GrocerShopBehaviour _behaviour;
		
		
		void Awake()
		{
			_behaviour = gameObject.GetRequiredComponent<GrocerShopBehaviour>();
		}
		
		void OnObjectTapEnded(Belsavel.InputHandling.TappableObject tappableObject)
		{
			GrocerLockedViewController.Present(new GrocerLockedViewController(_behaviour), Belsavel.UI.ViewPresentation.Immediate);
		}
	}
}
