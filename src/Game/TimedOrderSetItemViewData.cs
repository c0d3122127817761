/*
 * Per-item view data whose two int callbacks default to no-ops, so unset ones can be invoked
 * without a null check.
 */
using System;

namespace Belsavel.Game
{
	public class TimedOrderSetItemViewData
	{
		public System.Action<int> PerformAction = (int _) => {};
		public System.Action<int> BuyItem = (int _) => {};
		public bool IsCompleted;
		public bool InProgress;
		public string ItemImageName;
		public string QuantityLabel;
	}
}
