using System;
using System.Collections;
using Belsavel.CellBoard.NPCs;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Items;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A customer's visit: in through the door, a serving from a counter, to a chair, eat for the
	/// eating time of the level, pay the serving's price with a tip that shows over the head on the
	/// way out, and out through the door.
	/// </summary>
	public class Customer : NPC
	{
		private const string kTipName = "Tip";

		private int _foodItemId;
		private int _price;
		private GameObject _food;

		public bool CanGrabFoodFromCounter(CounterCellBehaviour counter)
		{
			return counter != null && counter.CanServeFood(1);
		}

		/// <summary>
		/// Takes a serving; its price is paid after eating.
		/// </summary>
		public void GrabFoodFromCounter(CounterCellBehaviour counter)
		{
			_foodItemId = counter.SecondaryItemId;
			_price = counter.IncomeFromServingQuantity(1);
			counter.ServeFood(1);
		}

		public void InstantiateFood(Action onInstantiated)
		{
			this.GetOrAddComponent<ItemInstantiator>().InstantiateItem(_foodItemId, food => {
				_food = food;
				onInstantiated();
			});
		}

		public void PlaceFoodOnTable(TableCellBehaviour table, ChairCellBehaviour chair)
		{
			_food.transform.SetParent(table.GetComponent<CellBoard.Cell>().pivot, false);
			_food.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// The whole visit, from the door: the seat is kept for the customer from now on.
		/// </summary>
		public void Visit(Door door, CounterCellBehaviour counter, ChairNPCWaypoint chair)
		{
			chair.Reserve(this);
			StartCoroutine(VisitRoutine(door, counter, chair));
		}

		private IEnumerator VisitRoutine(Door door, CounterCellBehaviour counter, ChairNPCWaypoint chair)
		{
			transform.position = door.entryPoint.transform.position;
			ArriveAt(door.entryPoint);
			yield return WalkToWaypoint(door.exitPoint);
			yield return WalkTo(counter.transform.position);
			if (!CanGrabFoodFromCounter(counter))
			{
				chair.OnNPCLeftMe(this);
				yield return Leave(door);
				yield break;
			}
			GrabFoodFromCounter(counter);
			var foodReady = false;
			InstantiateFood(() => foodReady = true);
			yield return WalkToWaypoint(chair);
			while (!foodReady)
			{
				yield return null;
			}
			PlaceFoodOnTable(chair.Table, chair.Chair);
			yield return new WaitForSeconds(AppConstants.Instance.EatingTimeSchedule.GetCurrentValue(UserInfo.Instance.Level));
			Destroy(_food);
			Pay();
			yield return Leave(door);
		}

		private void Pay()
		{
			CurrencyManager.Instance.AddCurrency(_price, CurrencyManager.CurrencyType.CASH);
			var tip = transform.AddChild(kTipName);
			tip.transform.localPosition = Vector3.up * 2f;
			tip.AddComponent<FontController>().text = string.Format(AppSharedStrings.CustomerTipStringFormat, _price);
		}

		private IEnumerator Leave(Door door)
		{
			yield return WalkToWaypoint(door.exitPoint);
			yield return WalkToWaypoint(door.entryPoint);
			CurrentWaypoint.OnNPCLeftMe(this);
			Destroy(gameObject);
		}
	}
}
