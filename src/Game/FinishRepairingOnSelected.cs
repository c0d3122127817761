/*
 * Forwards the end of a tap on this object to the required GrocerShopBehaviour, telling it to
 * finish building.
 */
using Belsavel.Core;

namespace Belsavel.Game
{

	public class FinishRepairingOnSelected : UnityEngine.MonoBehaviour
	{
		GrocerShopBehaviour _behaviour;
		
		void Awake()
		{
			_behaviour = gameObject.GetRequiredComponent<GrocerShopBehaviour>();
		}
		
		void OnObjectTapEnded(Belsavel.InputHandling.TappableObject tappableObject)
		{
			_behaviour.TapToFinishBuilding();
		}
	}
}
