/*
 * Tutorial step that seats a customer at a chair with food in front of them. The chair comes from
 * the configured cell, or from any chair waypoint if that cell gives none. A prefab is
 * instantiated onto a new host object, and its callback makes the customer take food from the next
 * counter that has food and place it on the chair's table. The customer is then parented to the
 * chair at a fixed offset and the waypoint is told it has arrived. With no chair, nothing is
 * spawned.
 */
using System;
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.CellBoard.NPCs;
using Belsavel.UI;
using Belsavel.Tutorials.Actions;
using Belsavel.Core;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionSpawnCustomerOnChair : Belsavel.Tutorials.TutorialAction
	{
        private Belsavel.Tutorials.TutorialActionCellInfo		_cellInfo;
		public override void OnActionStarted ()
		{
			var chairWaypoint = GetChairWaypoint();

			if (chairWaypoint == null)
			{
				return;
			}

            var customerHost = new GameObject("TutorialCustomer");
            // The remaining setup runs in the prefab-loading callback, with the chair waypoint
            // captured from above.
            PrefabLoader.InstantiateOnObject(customerHost, "tutorial_customer", (GameObject customerObject) => {

                var customer = customerObject.GetOrAddComponent<Customer>();

                var counter = Singleton<CookingProductManager>.Instance.NextCounterWithFood();

                // When the customer cannot take food from the counter, the instantiated customer
                // is destroyed and nothing else happens.
                if (!customer.CanGrabFoodFromCounter(counter))
                {
                    GameObject.Destroy(customerObject);
                    return;
                }

                customer.GrabFoodFromCounter(counter);
                // The food is placed on the table only after it has been instantiated.
                customer.InstantiateFood(() => {
                    customer.PlaceFoodOnTable(chairWaypoint.Table, chairWaypoint.Chair);
                });

                customerObject.transform.SetParent(chairWaypoint.Chair.transform, false);
                // Because SetParent kept no world position, this offset is relative to the chair:
                // 0.55 along −x and 0.5 along −z.
                customerObject.transform.localPosition = new Vector3(-0.55f, 0, -0.5f);

                // The waypoint receives the customer as if it had walked there.
                chairWaypoint.OnNPCArrivedToMe(customer);
            });
		}

		public override void OnActionEnded ()
		{
		}

	    #region Action interface overrides
	    public override void LoadFromMessage(Belsavel.Tutorials.TutorialActionMessage message)
	    {
	        _cellInfo           = new Belsavel.Tutorials.TutorialActionCellInfo(message);

	        base.LoadFromMessage(message);
	    }
        #endregion

		private ChairNPCWaypoint GetChairWaypoint()
		{

			var cell = _cellInfo.GetCell();

			if (cell != null)
			{
				var chairBehaviour 		= cell.GetComponent<ChairCellBehaviour>();

				if (chairBehaviour != null)
				{
					// When the cell has a chair behaviour, this result is returned even if the
					// cast gives null; the fallback below runs only when there is no cell or no
					// chair behaviour.
					return chairBehaviour.waypoints.GetFirst() as ChairNPCWaypoint;
				}
			}
			
            // lets grab the first chair that's avaialble
            return NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.Chair) as ChairNPCWaypoint;
		}
	}
}
