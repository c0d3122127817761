using System.Linq;
using Belsavel.CellBoard.NPCs;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Lets customers in at the door: one each spawn interval, the happier the bakery the
	/// sooner, while a counter has food, a seat is free and the level's number of customers is
	/// not reached.
	/// </summary>
	public class NPCSpawnPoint : MonoBehaviour
	{
		private const string kCustomerPrefab = "customer";

		private static bool _spawningStopped;

		private float _nextSpawnTime;

		public static void StopSpawning()
		{
			_spawningStopped = true;
		}

		public static void ResumeSpawning()
		{
			_spawningStopped = false;
		}

		/// <summary>
		/// Seconds between customers: from the base interval at the lowest happiness to the
		/// shortest at the highest.
		/// </summary>
		private static float SpawnInterval
		{
			get
			{
				var constants = AppConstants.Instance;
				var happinessRange = constants.MaxNPCHappinessRating > constants.BaseNPCHappinessRating ? constants.MaxNPCHappinessRating - constants.BaseNPCHappinessRating : 1f;
				var happiness = Mathf.Clamp((UserInfo.Instance.Happiness - constants.BaseNPCHappinessRating) / happinessRange, 0f, 1f);
				return constants.BaseNPCSpawnFrequency - (constants.BaseNPCSpawnFrequency - constants.MaxNPCSpawnFrequency) * happiness;
			}
		}

		void Start()
		{
			_nextSpawnTime = Time.time + SpawnInterval;
		}

		void Update()
		{
			if (_spawningStopped || Time.time < _nextSpawnTime)
			{
				return;
			}
			_nextSpawnTime = Time.time + SpawnInterval;
			var entry = NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.DoorEntry);
			var door = entry == null ? null : entry.GetComponentInParent<Door>();
			var counter = CookingProductManager.Instance.NextCounterWithFood();
			var chair = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Chair).OfType<ChairNPCWaypoint>().FirstOrDefault(seat => seat.IsFree);
			var customers = FindObjectsOfType<Customer>().Length;
			if (door == null || counter == null || chair == null || customers >= AppConstants.Instance.MaxAvatarsOnBoardSchedule.GetCurrentValue(UserInfo.Instance.Level))
			{
				return;
			}
			var customer = Instantiate(Resources.Load<GameObject>(kCustomerPrefab), transform).GetComponent<Customer>();
			customer.Visit(door, counter, chair);
		}
	}
}
