/*
 * Runs one counter cell. The spiced-order queue is stored on the cell's AppCellInfo, the food id
 * on the cell's base data, and the food model is shown through a FoodFlyingManager. Cooking code
 * adds food with CollectFood and customers take it with ServeFood, while Fertilize,
 * FertilizeSocial and Discard empty the whole queue at once. Every change ends in UpdateState,
 * which sends the serving count to the animator and refreshes the baker waypoint, and the
 * money-related actions also post a change event. Awake registers the counter with
 * CookingProductManager and OnDestroy unregisters it.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Items;
using Belsavel.CellBoard;
using Belsavel.Game.ChangeEvents;
using UnityEngine;

namespace Belsavel.Game
{
    [RequireComponent(typeof(Cell))]
    public class CounterCellBehaviour : MonoBehaviour
    {
        const string ANIMATOR_STATE_MACHINE_NAME = "CounterStateMachine";
        Animator _animator;
        public AppCell _cell;
        IDisposable _counterUnsubscriber;
        FoodFlyingManager _flyingFood;
        [DisableInspectorOnPlay]
        public BakerCounterNPCWaypoint foodBakerWaypoint;

        /// <summary>
        /// Servings covered by one unit of fertilize cost when no schedule level is at or below the
        /// user's level.
        /// </summary>
        int _kDefaultServingsPerGemRatio = 40;

        void Awake()
        {
            _cell = gameObject.GetRequiredComponent<AppCell>();

            var itemInstantiator = gameObject.GetOrAddComponent<ItemInstantiator>();
            // Passing false means this manager never raises FoodFlyingComplete.
            _flyingFood = new FoodFlyingManager(_cell, itemInstantiator, false);
            _cell.CellItemLoaded += OnCellItemLoaded;

            // Kept so OnDestroy can take this counter out of the shared list.
            _counterUnsubscriber = CookingProductManager.Instance.RegisterCounter(this);
            SetupAnimator();
            SetupWaypoint();
        }

        void SetupAnimator()
        {
            _animator = gameObject.GetOrAddComponent<Animator>();
            // Each counter gets its own copy of the loaded controller, started at the current
            // serving count so restored food shows at once.
            _animator.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>(ANIMATOR_STATE_MACHINE_NAME));
            _animator.SetInteger("ServingCount", TotalOrderQuantity);
        }

        void SetupWaypoint()
        {
            foodBakerWaypoint = BakerCounterNPCWaypoint.MakeWaypoint("BakerCounterWaypoint", this);
            foodBakerWaypoint.transform.localPosition = Vector3.forward * -1.0f;
            foodBakerWaypoint.transform.localRotation = Quaternion.Euler(Vector3.up);
        }

        void OnCellItemLoaded(Cell cell)
        {
            // The food sits on a transform reference from the loaded item model when it has one,
            // otherwise on the cell pivot; UpdateFood then rebuilds the food model at that anchor.
            var foodAnchor = TransformHolder.GetTransformReference(_cell.item.gameObject);
            if(foodAnchor != null)
            {
                _flyingFood._foodAnchor = foodAnchor;
            }
            else
            {
                _flyingFood._foodAnchor = _cell.pivot;
            }
            _flyingFood.UpdateFood();
        }

        void OnDestroy()
        {
            if (_flyingFood._food != null)
            {
                Destroy(_flyingFood._food);
                _flyingFood._food = null;
            }
            if (_cell != null)
            {
                _cell.CellItemLoaded -= OnCellItemLoaded;
            }
            if (_flyingFood._instantiator)
            {
                Destroy(_flyingFood._instantiator);
                _flyingFood._instantiator = null;
            }

            _counterUnsubscriber.Dispose();
        }

        void UpdateState()
        {
            _animator.SetInteger("ServingCount", TotalOrderQuantity);
            foodBakerWaypoint.UpdateState();
        }

        void Update()
        {
            if (_flyingFood != null)
            {
                _flyingFood.UpdateAnimation();
            }
        }

        bool CanCollectFood(int foodItemId)
        {
            // New food is accepted only by an empty counter or one holding the same id, so
            // CollectFood never adds a second food id to a counter that still has servings.
            return IsCounterFree || CanStackFood(foodItemId);
        }

        public bool CanStackFood(int foodItemId)
        {
            return SecondaryItemId == foodItemId;
        }

        public bool CollectFood(int foodItemId, int amount, int spiceId, Vector3 startPos)
        {
            if (!CanCollectFood(foodItemId))
            {
                return false;
            }
            AddToSpiceQueue(amount, spiceId);
            // On an empty counter the animation time is reset to 0 before the id changes, because
            // setting SecondaryItemId makes the flying manager build the model, and only a time of
            // 0 makes it fly in from startPos.
            if (SecondaryItemId == 0)
            {
                _flyingFood._foodAnimationTime = 0;
            }
            SecondaryItemId = foodItemId;
            _flyingFood._foodAnimationStartPoint = startPos; //- does nothing if there is already a food there
            UpdateState();
            return true;
        }

        void AddToSpiceQueue(int quantity, int spiceId)
        {
            var spicedOrder = new SpicedOrderMessage(spiceId, quantity);
            // Plain orders go to the back and spiced ones to the front, so ServeFood, which
            // consumes from the front, hands out spiced servings first; e.g. adding plain ×3 then
            // spice 7 ×2 gives [spice 7 ×2, plain ×3].
            if (spiceId == 0) //- favorite flavor
            {
                SpiceQueue.Add(spicedOrder);
            }
            else
            {
                SpiceQueue.Insert(0, spicedOrder); //- non-favorite flavors go to the front
            }
        }

        public bool CanServeFood(int quantity)
        {
            return TotalOrderQuantity >= quantity;
        }

        public bool ServeFood(int quantityNeeded)
        {
            if (!CanServeFood(quantityNeeded))
            {
                return false;
            }

            // Income is computed and the event posted before the queue is consumed, because
            // IncomeFromServingQuantity reads spice entries from the front of the current queue.
            int income = IncomeFromServingQuantity(quantityNeeded);
            SendServeFoodChangeEvent(income, quantityNeeded);

            int spicesFullyConsumed = 0;
            // Takes whole entries from the front until one holds more than is still needed, and
            // reduces that one in place; e.g. needing 3 from [2, 4] removes the first entry and
            // leaves [3]. An entry exactly equal to the remainder is removed.
            foreach (var order in SpiceQueue)
            {
                if (order.quantity > quantityNeeded)
                {
                    order.quantity -= quantityNeeded;
                    break;
                }
                quantityNeeded -= order.quantity;
                spicesFullyConsumed += 1;
            }
            SpiceQueue.RemoveRange(0, spicesFullyConsumed);
            // Once the last serving is gone the food id is cleared, so any food can be placed
            // here.
            if (TotalOrderQuantity == 0)
            {
                SecondaryItemId = 0;
            }
            UpdateState();
            return true;
        }

        public bool CanFertilize()
        {
            var cost = FertilizeCost();
            return CanFertilizeWithCost(cost);
        }

        bool CanFertilizeWithCost(int cost)
        {
            if (TotalOrderQuantity <= 0)
            {
                return false;
            }
            if (!CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.FAVORPOINTS))
            {
                return false;
            }
            return true;
        }

        bool CanFertilizeSocialWithCost(int cost)
        {
            if (TotalOrderQuantity <= 0)
            {
                return false;
            }
            if (Belsavel.CellBoard.BoardStorageManager.Instance.GetNumberInStorage(AppConstants.Instance.SocialPointsItemId) < cost)
            {
                return false;
            }
            return true;
        }

        public int FertilizeCost()
        {
            // Uses the largest schedule level not above the user's level for the servings-per-cost
            // value, else the default 40, and rounds the queued servings divided by it up; e.g.
            // schedule {1: 50, 10: 30}, level 12 and 45 servings choose level 10, and 45/30 = 1.5
            // gives a cost of 2.
            int currentLevel = Belsavel.Core.UserInfo.Instance.Level;
            int biggestLevelAvailableInSchedule = -1;

            var schedule = AppConstants.Instance.ServingsPerGemSchedule;
            if (schedule != null)
            {
                foreach (KeyValuePair<int, int> pair in schedule)
                {
                    int level = pair.Key;

                    if (currentLevel >= level && biggestLevelAvailableInSchedule < level)
                    {
                        biggestLevelAvailableInSchedule = level;
                    }
                }
            }

            int servingsPerGem = _kDefaultServingsPerGemRatio;
            if (biggestLevelAvailableInSchedule >= 0)
            {
                schedule.TryGetValue(biggestLevelAvailableInSchedule, out servingsPerGem);
            }
            // A zero ratio becomes 1 so the division below can't divide by zero; the cost then
            // equals the serving count.
            if (servingsPerGem == 0)
            {
                servingsPerGem = 1;
            }

            return (int)Math.Ceiling((double)TotalOrderQuantity / servingsPerGem);
        }

        public int FertilizeSocialCost()
        {
            // The favor-point cost is converted by AppCurrencyConverter, and FertilizeSocial
            // checks the result against the social points item held in board storage.
            return AppCurrencyConverter.QickServeAmountForGem(FertilizeCost());
        }

        public int FertilizeCurrencyMissing
        {
            get
            {
                return CurrencyManager.Instance.CurrencyMissing(FertilizeCost(), CurrencyManager.CurrencyType.FAVORPOINTS);
            }
        }

        public bool Fertilize()
        {
            var cost = FertilizeCost();
            if (!CanFertilizeWithCost(cost))
            {
                return false;
            }

            SendFertilizeServingChangeEvent(cost);
            CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);

            // Cash is paid for the whole queue before ClearQueue empties it, since the income is
            // computed from that queue.
            int income = IncomeFromServingQuantity();
            CurrencyManager.Instance.AddCurrency(income, CurrencyManager.CurrencyType.CASH);

            ClearQueue();

            return true;
        }

        public bool FertilizeSocial()
        {
            var cost = FertilizeSocialCost();
            if (!CanFertilizeSocialWithCost(cost))
            {
                return false;
            }

            SendFertilizeSocialServingChangeEvent(cost);
            BoardStorageManager.Instance.UnstoreItem(AppConstants.Instance.SocialPointsItemId, cost);
            int income = IncomeFromServingQuantity();
            CurrencyManager.Instance.AddCurrency(income, CurrencyManager.CurrencyType.CASH);
            ClearQueue();

            return true;
        }

        public int IncomeFromServingQuantity()
        {
            return IncomeFromServingQuantity(TotalOrderQuantity);
        }

        public int IncomeFromServingQuantity(int quantity)
        {
            var foodItemMessage = GetSecondaryItem();
            if (foodItemMessage == null)
            {
                return 0;
            }
            // Capped at what is queued, so asking for more pays only for the servings present.
            quantity = Math.Min(TotalOrderQuantity, quantity);
            if (foodItemMessage.BaseItem.GetQuantity() == 0)
            {
                return 0;
            }
            // Base income per serving is the food's income divided by its base quantity and
            // floored, times the servings; e.g. income 30 and quantity 4 give 7 per serving, or 14
            // for 2 servings.
            int income = (int)(Mathf.Floor(foodItemMessage.CellBoardItem.GetIncome() / foodItemMessage.BaseItem.GetQuantity()) * quantity);
            foreach (var order in SpiceQueue)
            {
                //- collects spice income for each spice queue entry
                //- if servings required is less than the number of servings collected from serve queue, move to next batch of spice
                var spiceQuantity = Math.Min(quantity, order.quantity);
                // Continuing the example, a front entry of 2 servings of a spice with income 3
                // adds 6, for 20 in total; an entry whose spice item loads as null adds nothing.
                var spiceItemMessage = AppItemList.Instance.LoadById(order.spiceId);
                if (spiceItemMessage != null)
                {
                    income += spiceItemMessage.CellBoardItem.GetIncome() * spiceQuantity;
                }
                quantity -= spiceQuantity;
                if (quantity <= 0)
                {
                    break;
                }
            }
            return income;
        }

        public bool CanDiscard()
        {
            return TotalOrderQuantity > 0;
        }

        public bool Discard()
        {
            if (!CanDiscard())
            {
                return false;
            }
            SendDiscardServingChangeEvent();
            ClearQueue();
            return true;
        }

        void ClearQueue()
        {
            // The explicit UpdateFood removes the food model even when the id was already 0 and
            // the setter above changed nothing.
            SpiceQueue.Clear();
            SecondaryItemId = 0;
            UpdateState();
            _flyingFood.UpdateFood();
        }

        void SendServeFoodChangeEvent(int income, int quantity)
        {
            var changeEvent = new ServeFoodChangeEventMessage(income, quantity, SecondaryItemId, _cell.CellId);
            ChangeEventController.Instance.AddChangeEvent(changeEvent);
        }

        void SendDiscardServingChangeEvent()
        {
            var changeEvent = new DiscardServingCraftChangeEventMessage(_cell.CellId);
            ChangeEventController.Instance.AddChangeEvent(changeEvent);
        }

        void SendFertilizeServingChangeEvent(int cost)
        {
            var changeEvent = new FertilizeServingCraftChangeEventMessage(cost, _cell.CellId);
            ChangeEventController.Instance.AddChangeEvent(changeEvent);
        }

        void SendFertilizeSocialServingChangeEvent(int cost)
        {
            var changeEvent = new FertilizeSocialServingCraftChangeEventMessage(cost, _cell.CellId);
            ChangeEventController.Instance.AddChangeEvent(changeEvent);
        }

        public List<SpicedOrderMessage> SpiceQueue
        {
            get
            {
                // Created on first read, so callers never get null.
                if (_cell.AppCellInfo.spiceQueue == null)
                {
                    _cell.AppCellInfo.spiceQueue = new List<SpicedOrderMessage>();
                }
                return _cell.AppCellInfo.spiceQueue;
            }
        }

        public int TotalOrderQuantity
        {
            get
            {
                int quantity = 0;
                foreach (var order in SpiceQueue)
                {
                    quantity += order.quantity;
                }
                return quantity;
            }
        }

        public bool IsCounterFree
        {
            get
            {
                return TotalOrderQuantity == 0;
            }
        }

        public bool HasSpiceFood
        {
            get
            {
                // Because spiced orders are inserted at the front, for queues built by
                // AddToSpiceQueue the first entry carries a spice id while any spiced order is
                // still queued.
                return FistSpiceId != 0;
            }
        }

        public int FistSpiceId
        {
            get
            {
                if (SpiceQueue.IsEmpty())
                {
                    return 0;
                }
                return SpiceQueue.GetFirst().spiceId;
            }
        }

        public ulong CellId
        {
            get { return _cell.CellId; }
        }

        public int SecondaryItemId
        {
            get
            {
                return _cell.AppCellInfo.BaseCell.secondaryItemId;
            }
            set
            {
                // Only a real change is written and forwarded; the forwarded setter finds the
                // value already equal but still calls UpdateFood to swap the food model.
                if (_cell.AppCellInfo.BaseCell.secondaryItemId != value)
                {
                    _cell.AppCellInfo.BaseCell.secondaryItemId = value;
                    _flyingFood.SecondaryItemId = value;
                }
            }
        }

        public AppItemMessage GetSecondaryItem()
        {
            return AppItemMessage.LoadById(_flyingFood.SecondaryItemId);
        }

    }
}
