using Belsavel.Game.Crafting;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// An appliance: it cooks the recipes of its kind, and its animator's cooking states take their
	/// data from the cell's config.
	/// </summary>
	public class CookingCellBehaviour : CraftCellBehaviour
	{
		private ApplianceNPCWaypoint _waypoint;

		private CookingCraftModel CookingCraftModel
		{
			get { return (CookingCraftModel)CraftModel; }
		}

		public AppItemMessage CookingApplianceItemMessage
		{
			get { return AppItemList.Instance.LoadById(Cell.ItemId); }
		}

		/// <summary>
		/// The point that the camera looks at when the appliance's dialog opens.
		/// </summary>
		public Vector3 FocalPoint
		{
			get { return Cell.pivot.position; }
		}

		public int FertilizeSocialCost
		{
			get { return CookingCraftModel.FertilizeSocialCost; }
		}

		protected override void Awake()
		{
			_waypoint = ApplianceNPCWaypoint.MakeWaypoint(this);
			base.Awake();
			var config = GetComponent<CookingStateMachineConfig>();
			if (config != null)
			{
				config.Apply(GetComponent<Animator>());
			}
		}

		/// <summary>
		/// Its waypoint closes while a cell stands on it, as a counter's does.
		/// </summary>
		protected override void UpdateState()
		{
			base.UpdateState();
			_waypoint.UpdateState();
		}

		/// <summary>
		/// A cooking appliance's food is harvested with a tap; nothing of it waits to be collected.
		/// </summary>
		public bool IsReadyToCollect()
		{
			return false;
		}

		public ApplianceType GetApplianceType()
		{
			return CookingCraftModel.ApplianceType;
		}

		/// <summary>
		/// Finishes the running craft at once for social points.
		/// </summary>
		public bool FertilizeSocial()
		{
			return CookingCraftModel.FertilizeSocial();
		}
	}
}
