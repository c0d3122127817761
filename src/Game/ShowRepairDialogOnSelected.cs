/*
 * When a tap ends on this object, immediately presents a repair dialog built from the
 * GrocerShopBehaviour, which RequireComponent keeps on the same object.
 */
using Belsavel.Core;
using Belsavel.Grocer;
using Belsavel.InputHandling;
using UnityEngine;

namespace Belsavel.Game
{
	[RequireComponent(typeof(GrocerShopBehaviour))]
	public class ShowRepairDialogOnSelected : MonoBehaviour
	{
		GrocerShopBehaviour _behaviour;
		
		void Awake()
		{
			_behaviour = gameObject.GetRequiredComponent<GrocerShopBehaviour>();
		}
		
		void OnObjectTapEnded(Belsavel.InputHandling.TappableObject tappableObject)
		{
			GrocerRepairViewController.Present(new GrocerRepairViewController(_behaviour), Belsavel.UI.ViewPresentation.Immediate);
		}
	}
}
