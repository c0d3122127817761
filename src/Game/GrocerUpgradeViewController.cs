/*
 * The grocer upgrade dialog's controller. It feeds GrocerUpgradeView the grocer's name, its
 * current and upgraded shelf size, and a pool of rows over the upgrade parts. The player either
 * upgrades outright, which the grocer refuses while a part is short, or pays gems for the short
 * parts: each shortfall is credited as cash or as stored items, and then the upgrade is made with
 * the gem cost recorded. A successful upgrade closes the dialog and runs the caller's callback.
 * Present queues ShowView; on dismiss the controller takes it off the manager, clears the pool and
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Items;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The grocer's upgrade: the shelf it brings and the parts it takes. With a part short, the
	/// short ones are bought with gems and the upgrade made at once.
	/// </summary>
	public class GrocerUpgradeViewController : IViewEventSubscriber, IViewDismissSubscriber, IViewControllerPoolDelegate<PartsNeededItemViewController>
	{
		private const string kPrefabName = "GrocerUpgradeDialog";
		private const string kPartPrefab = "PartsNeededItem";

		private readonly GrocerShopBehaviour _grocer;
		private readonly Action _upgraded;
		private readonly List<ConstructablePart> _parts;
		private readonly ViewControllerPool<PartsNeededItemViewController> _partViewControllerPool;
		private RectTransform _partsContainer;
		private Dialog _dialog;

		public GrocerUpgradeViewController(GrocerShopBehaviour grocer, Action upgraded)
		{
			_grocer = grocer;
			_upgraded = upgraded;
			// Read once: UpgradeParts builds a new list on each read, and the grocer's own Upgrade
			// checks a fresh one.
			_parts = grocer.UpgradeParts;
			_partViewControllerPool = new ViewControllerPool<PartsNeededItemViewController>(this);
		}

		public string GrocerName
		{
			get { return _grocer.ItemMessage.BaseItem.name; }
		}

		public int MaxStock
		{
			get { return _grocer.GrocerModel.maxStock; }
		}

		public int UpgradedMaxStock
		{
			get { return _grocer.UpgradeItemMessage.GrocerItem.maxStock; }
		}

		public string UpgradeInfoText
		{
			get { return AppSharedStrings.GrocerUpgradeInfoString; }
		}

		public string UpgradeSoundFileName
		{
			get { return "sfx_grocer_upgrade"; }
		}

		/// <summary>
		/// A lazy query, so it is evaluated anew each time it is enumerated.
		/// </summary>
		private IEnumerable<ConstructablePart> ShortParts
		{
			get { return _parts.Where(part => !part.HasEnoughQuantity); }
		}

		public bool NeedsParts
		{
			get { return ShortParts.Any(); }
		}

		public bool NeedsOnlyCurrency
		{
			// All on an empty sequence is true, so this is also true when no part is short.
			get { return ShortParts.All(part => part.IsCurrency); }
		}

		/// <summary>
		/// Each short part at its gem price for the quantity that one buys.
		/// </summary>
		public int BuyAllCost
		{
			get
			{
				return ShortParts.Sum(part => {
					var item = AppItemList.Instance.LoadById(part.PartId);
					var perPurchase = Math.Max(1, item.BaseItem.quantity);
					// Each part is bought in whole purchases, rounded up: needing 10 and owning 3
					// with 4 per purchase, (7 + 3) / 4 = 2 purchases, so at a favorCost of 5 the
					// part costs 10 gems. Max keeps the divisor at least 1 when the item's
					// quantity is 0 or less.
					return (part.QuantityNeeded - part.QuantityOwned + perPurchase - 1) / perPurchase * item.CellBoardItem.favorCost;
				});
			}
		}

		public static void Present(GrocerUpgradeViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				dialog.GetComponent<GrocerUpgradeView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void InitializeItemViewControllers(RectTransform partsContainer)
		{
			_partsContainer = partsContainer;
			_partViewControllerPool.Refresh();
		}

		public PartsNeededItemViewController MakePoolableViewController(int index)
		{
			return new PartsNeededItemViewController(_partsContainer.gameObject, _parts[index], kPartPrefab);
		}

		public void RefreshPoolableViewController(PartsNeededItemViewController controller, int index)
		{
			controller.Part = _parts[index];
			controller.Refresh();
		}

		public int PoolCount
		{
			get { return _parts.Count; }
		}

		/// <summary>
		/// Without the gems, the gem offer shows what is missing.
		/// </summary>
		public void OnBuyAllTapped()
		{
			// Computed once, so the amount checked, spent and recorded is the same.
			var cost = BuyAllCost;
			// Without enough gems, the gem offer shows the missing amount and nothing is spent or
			// credited.
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.FAVORPOINTS))
			{
				var missing = CurrencyManager.Instance.CurrencyMissing(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
				NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(missing), ViewPresentation.Immediate);
				return;
			}
			CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
			// Copied to a list so that the parts credited are fixed before any crediting starts.
			foreach (var part in ShortParts.ToList())
			{
				if (part.IsCurrency)
				{
					// Each short part is topped up by exactly its shortfall, so the upgrade that
					// follows finds every part sufficient.
					CurrencyManager.Instance.AddCurrency(part.QuantityNeeded - part.QuantityOwned, CurrencyManager.CurrencyType.CASH);
				}
				else
				{
					BoardStorageManager.Instance.StoreBoardItem(part.PartId, part.QuantityNeeded - part.QuantityOwned, false);
				}
			}
			// The gem cost goes on to the grocer's upgrade change event; the plain upgrade passes
			// 0.
			Upgrade(cost);
		}

		public void OnUpgradeTapped()
		{
			Upgrade(0);
		}

		private void Upgrade(int favorCost)
		{
			// On refusal the dialog stays open and the callback is not run.
			if (_grocer.Upgrade(favorCost))
			{
				CloseDialog();
				// GrocerViewController passes its RefreshView here, so the shop redraws after the
				// upgrade.
				_upgraded();
			}
		}

		public void OnInfoTapped()
		{
			PartsInfoViewController.Present(new PartsInfoViewController(), ViewPresentation.Immediate);
		}

		public void CloseDialog()
		{
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			// Clears the part rows with the dialog's teardown.
			_partViewControllerPool.Clear();
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
