using System.Linq;
using Belsavel.CellBoard.NPCs;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The baker at rest: he walks to an appliance that cooks or has food ready, or else to one
	/// that stands idle, or else to a counter, and the animator hears "Arrived" there.
	/// </summary>
	public class BakerIdleState : NPCStateMachineBehaviour
	{
		private const string kArrivedTrigger = "Arrived";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			var baker = (Baker)NPC;
			NPCWaypoint target = null;
			if (baker.CanFindActiveAppliance())
			{
				var appliances = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Appliance).OfType<ApplianceNPCWaypoint>().ToList();
				target = appliances.FirstOrDefault(waypoint => !waypoint.Appliance.IsIdle() && waypoint != baker.CurrentWaypoint) ?? appliances.FirstOrDefault(waypoint => waypoint != baker.CurrentWaypoint);
			}
			if (target == null && baker.CanFindActiveCounter())
			{
				target = NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.BakerCounter);
			}
			if (target != null)
			{
				baker.GoToWaypoint(target, () => animator.SetTrigger(kArrivedTrigger));
			}
		}
	}

	/// <summary>
	/// The baker works where he stands: at an appliance the animation that suits it, for as long
	/// as the state plays, unless the appliance or counter is moved.
	/// </summary>
	public class BakerWorkState : NPCStateMachineBehaviour
	{
		private const string kApplianceAnimationParameter = "ApplianceAnimation";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			var baker = (Baker)NPC;
			animator.SetInteger(kApplianceAnimationParameter, baker.ChooseApplianceInteractionAnimation());
			baker.StartListeningForApplianceOrCounterEvents();
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			((Baker)NPC).StopListeningForApplianceOrCounterEvents();
			animator.SetInteger(kApplianceAnimationParameter, 0);
		}
	}
}
