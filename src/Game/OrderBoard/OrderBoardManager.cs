/*
 * Runs an order board whose slots are filled from a local queue of order tickets. Completing,
 * partly completing, discarding or speeding up a slot records a change event and may spend favor
 * points. Each of the completion and discard actions then moves the front ticket into that slot
 * and asks the server for more tickets, at a limited rate, when the queue runs low. Game-context
 * updates rebuild the slot list and merge the server's ticket list into the local queue. A state
 * of Locked, Idle, Boxing or Finished is worked out from the slots and broadcast only when it
 * changes, and a repeating tick reports slots whose cooldown has just run out.
 */
#region

using System;
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.API;
using Belsavel.Currency;
using Belsavel.Events;
using Belsavel.Items;
using Belsavel.Loot;
using Belsavel.OrderBoard;
using Belsavel.OrderBoard.ChangeEvents;
using Belsavel.Rewards;
using Belsavel.UI;

#endregion

namespace Belsavel.Game.OrderBoard
{
    /// <summary>
    /// Keeps _slotList in step with OrderSlotList.Slots by index, and _tickets in step with the
    /// front of OrderTicketList; PopTicketIntoSlot updates both sides together.
    /// </summary>
    public class OrderBoardManager : Singleton<OrderBoardManager>, IOrderListener, IOrderSlotDataSource
    {
        #region events

        public event Action OrderboardHasDiscarded = delegate { };
        public event Action OrderboardHasSpeedUp = delegate { };
        public event Action OrderboardHasSubmitted = delegate { };
        /// <summary>
        /// Raised only from NotifyStateChanges, after the state-specific event below, and only when
        /// the state differs from the last one broadcast.
        /// </summary>
        public static event Action<OrderBoardState> OrderBoardStateUpdated = delegate { };
        /// <summary>
        /// Carries the slot id; SlotUpdateTick raises it for a slot only in the tick interval just
        /// after its readyTime passes.
        /// </summary>
        public static event Action<int> OrderBoardSlotBecameReady = delegate { };

        /// <summary>
        /// Each of these four is raised by NotifyStateChanges for its matching state: Idle, Boxing,
        /// Finished and Locked.
        /// </summary>
        public static event Action OrderBoardReadyToProcess = delegate { };
        public static event Action OrderBoardProcessingOrders = delegate { };
        public static event Action OrderBoardDoneProcessing = delegate { };
        public static event Action OrderBoardLocked = delegate { };

        #endregion

        /// <summary>
        /// Sends ticket-refresh requests at a limited rate; a blocking request also shows a
        /// processing view and fills empty slots when it succeeds.
        /// </summary>
        private class OrderBoardApiRequestObserver : IAPIRequestObserver
        {
            /// <summary>
            /// Compared with a strict greater-than against TimeUtils.UnixTime differences, so a
            /// call exactly kTimeout later is still dropped.
            /// </summary>
            private const long kTimeout = 5L; // requests should not happen more frequently than this
            private bool _blocking; // if blocking, show processing screen
            /// <summary>
            /// Static, so one rate limit covers every observer; it starts at zero, which lets the
            /// first request through.
            /// </summary>
            private static long _lastRequest;

            private OrderBoardApiRequestObserver(bool blocking)
            {
                _blocking = blocking;
            }

            /// <summary>
            /// Returns true only when a request was actually sent. A call made within kTimeout of
            /// the last sent request is dropped and does not queue.
            /// </summary>
            public static bool MakeRequest(bool blocking)
            {
                // Example: with the last request sent at 100, a call at 105 gives 5 > 5, which is
                // false, so it is dropped; a call at 106 is sent.
                var now = TimeUtils.UnixTime;
                if (now - _lastRequest > kTimeout)
                {
                    StormAPI.Instance.PerformRequest(new OrderBoardUpdateTicketsMessage(blocking),
                        new OrderBoardApiRequestObserver(blocking));
                    // The view shown here is dismissed only by the callbacks below, which act only
                    // for blocking observers.
                    if (blocking)
                    {
                        ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"));
                    }
                    // Updated only when a request is sent, so dropped calls do not push the window
                    // forward.
                    _lastRequest = now;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// For non-blocking requests success does nothing. Clearing the flag makes a second
            /// callback on the same observer a no-op.
            /// </summary>
            public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
            {
                if (_blocking)
                {
                    Instance.FillSlots();
                    ProcessingViewController.Dismiss();
                    _blocking = false;
                }
            }

            public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
            {
                if (_blocking)
                {
                    ProcessingViewController.Dismiss();
                    _blocking = false;
                }
            }
        }

        /// <summary>
        /// The item loaded by this id gates the board: if it is missing, or the user's level is
        /// below its MinLevel, the board counts as locked and the tick does nothing.
        /// </summary>
        private const int kOrderBoardItemId = 6020000;
        /// <summary>
        /// Used both as the InvokeRepeating period and as the window, in TimeUtils.Now units,
        /// within which a slot counts as having just become ready.
        /// </summary>
        private const float kOrderBoardSlotRefreshInterval = 1.0f;
        private const string kFeatureName = "OrderBoard";

        /// <summary>
        /// Indexed by slot id; PopTicketIntoSlot either replaces an entry or appends at the end.
        /// </summary>
        private List<AppOrderSlot> _slotList = new List<AppOrderSlot>();
        /// <summary>
        /// Holds the rewards last applied for each slot. A slot that is completed again overwrites
        /// its entry.
        /// </summary>
        private Dictionary<int, List<IReward>> _slotLootRewards = new Dictionary<int, List<IReward>>();
        /// <summary>
        /// The front entry is the next ticket that any slot action will use.
        /// </summary>
        private List<SingleOrderTicketMessage> _tickets = new List<SingleOrderTicketMessage>();
        /// <summary>
        /// Id of the newest ticket taken from the server list. MergeOrderBoardTicketList uses it to
        /// skip tickets that have already been consumed.
        /// </summary>
        private string _lastTicket;
        /// <summary>
        /// Starting at INVALID means the first NotifyStateChanges always broadcasts.
        /// </summary>
        private OrderBoardState _prevState = OrderBoardState.INVALID;

        private AppItemMessage OrderBoardItemMessage
        {
            // Looked up again on every access, so changes to the item list are seen without
            // caching.
            get { return Singleton<AppItemList>.Instance.LoadById(kOrderBoardItemId); }
        }

        #region mono functions

        private void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleGameContextUpdated;
            UserInfo.OnUserInfoChanged += HandleUserInfoChanged;
            BoardManager.OnInitialCellsAddedToBoard += HandleOnInitialCellsAddedToBoard;

            // The method is named by a string, so renaming SlotUpdateTick would stop the tick
            // without a compile error.
            InvokeRepeating("SlotUpdateTick", 0.0f, kOrderBoardSlotRefreshInterval);
        }

        protected override void OnDestroy()
        {
            // These sources are static events, so they must be unsubscribed here or they would
            // keep calling into a destroyed instance.
            GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
            UserInfo.OnUserInfoChanged -= HandleUserInfoChanged;
            BoardManager.OnInitialCellsAddedToBoard -= HandleOnInitialCellsAddedToBoard;
            base.OnDestroy();
        }

        #endregion

        #region API communcation

        /// <summary>
        /// Returns false without side effects when the slot is not fully fulfilled or no ticket is
        /// queued. Otherwise loot is granted right away, and the slot is refilled with the front
        /// ticket, whose id the change event records.
        /// </summary>
        public bool CompleteSlot(int slotId)
        {
            if (!CanCompleteSlot(slotId))
                return false;

            string hashString;
            var ce = new OrderBoardCompleteOrderChangeEventMessage();
            // Needs the change event because the loot seed uses the event's time.
            var lootDropCounter = ApplyLoot(ce, slotId, out hashString);

            var ticketId = GetNextTicketId();
            ce.Initialize(slotId, ticketId, lootDropCounter, hashString);
            ChangeEventController.Instance.AddChangeEvent(ce);

            // This replaces the slot and its item requirements, so anything read from the old
            // order must be gathered before this call.
            PopTicketIntoSlot(slotId, AppConstants.Instance.OrderBoardSubmitSlotCooldown);

            EventManager.BroadcastEvent(CompleteOrderEvent.GetSharedEvent());

            NotifyStateChanges();
            return true;
        }

        /// <summary>
        /// Skips the fulfilment check and instead charges favor points for what is still missing.
        /// </summary>
        public bool PartialCompleteSlot(int slotId)
        {
            if (!CanPartialCompleteSlot(slotId))
                return false;

            var ticketId = GetNextTicketId();
            // The cost must be taken here because PopTicketIntoSlot below swaps in the next
            // ticket's requirements; the spend after the pop reuses this value.
            var favorCost = GetPartialCompleteFavorCost(slotId);
            string hashString;
            var ce = new OrderBoardCompletePartialOrderChangeEventMessage();

            var lootDropCounter = ApplyLoot(ce, slotId, out hashString);

            ce.Initialize(slotId, ticketId, favorCost, lootDropCounter, hashString);
            ChangeEventController.Instance.AddChangeEvent(ce);

            PopTicketIntoSlot(slotId, AppConstants.Instance.OrderBoardSubmitSlotCooldown);

            CurrencyManager.Instance.SpendCurrency(favorCost, CurrencyManager.CurrencyType.FAVORPOINTS);
            EventManager.BroadcastEvent(CompleteOrderEvent.GetSharedEvent());

            NotifyStateChanges();
            return true;
        }

        /// <summary>
        /// A slot with no requirements counts as complete. Having a queued ticket is also required,
        /// because completion refills the slot at once.
        /// </summary>
        public bool CanCompleteSlot(int slotId)
        {
            if (!HasNextTicketId()) return false;

            var itemRequirements = _slotList[slotId].ItemRequirements;
            foreach (var itemRequirement in itemRequirements)
            {
                if (itemRequirement.FulfilledCount < itemRequirement.RequiredCount)
                    return false;
            }
            return true;
        }

        public bool CanPartialCompleteSlot(int slotId)
        {
            if (!HasNextTicketId()) return false;
            // Only affordability and a queued ticket are checked; how much of the order is
            // fulfilled only changes the cost.
            return CurrencyManager.Instance.CheckIfUserCanAfford(GetPartialCompleteFavorCost(slotId), CurrencyManager.CurrencyType.FAVORPOINTS);
        }

        public int PartialCompleteSlotCurrencyMissing(int slotId)
        {
            return CurrencyManager.Instance.CurrencyMissing(GetPartialCompleteFavorCost(slotId), CurrencyManager.CurrencyType.FAVORPOINTS);
        }

        public Dictionary<int, int> ApplyLoot(IChangeEvent ce, int slotId, out string hashString)
        {
            // The seed is the event time followed by the slot id, so time 1700 and slot 2 give
            // "17002"; the same inputs always pick the same loot.
            hashString = string.Format("{0}{1}", ce.ChangeEventMessage.time, slotId);
            var lootEntryKey = OrderBoardLootSchedule.Instance.GetLootEntryKeyForLevel(UserInfo.Instance.Level);
            var lootDrops = new List<ILootDropMessage>();
            LootManager.Instance.SelectLootForLootEntry(lootEntryKey, hashString, lootDrops);


            // Counts drops per loot-drop id. For example, drops with ids 7, 7 and 9 give {7: 2, 9:
            // 1}, which goes into the change event.
            var lootDropCounter = new Dictionary<int, int>();
            var rewards = new List<IReward>();
            foreach (ILootDropMessage lootDropMsg in lootDrops)
            {
                IRewardDescriptor desc = lootDropMsg.GetLootDropReward().getReward();
                rewards.AddRequiredRange(RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(desc));

                int lootDropId = lootDropMsg.BaseLootDrop().id;
                int count = 1;
                if (lootDropCounter.ContainsKey(lootDropId))
                    count += lootDropCounter[lootDropId];
                lootDropCounter[lootDropId] = count;
            }

            // All rewards are built first and then applied, so a failure while building leaves
            // none of them applied.
            foreach (IReward reward in rewards)
                reward.Apply();

            _slotLootRewards[slotId] = rewards;
            return lootDropCounter;
        }

        /// <summary>
        /// Needs no fulfilment and no currency. With an empty queue, GetNextTicketId starts a
        /// blocking refresh and this returns false.
        /// </summary>
        public bool DiscardSlot(int slotId)
        {
            var ticketId = GetNextTicketId();
            if (String.IsNullOrEmpty(ticketId)) return false;

            IChangeEvent ce = new OrderBoardDiscardTicketChangeEventMessage(slotId, ticketId);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(ce);
            PopTicketIntoSlot(slotId, AppConstants.Instance.OrderBoardDiscardSlotCooldown);

            NotifyStateChanges();
            return true;
        }

        public bool SpeedUpSlot(int slotId)
        {
            var cost = GetFavorCostToSpeedUpSlot(slotId);
            // SpendCurrency decides success; when the user cannot pay, nothing else changes and
            // false is returned.
            if (CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS))
            {
                IChangeEvent ce = new SpeedUpOrderBoardCooldownChangeEventMessage(slotId, cost);
                ChangeEventController.Instance.AddChangeEvent(ce);
                // Setting ReadyTime to now ends the cooldown, so the state recomputed below can
                // move out of Idle.
                GetOrderSlotForIndex(slotId).ReadyTime = TimeUtils.Now;

                OrderboardHasSpeedUp();
                NotifyStateChanges();
                return true;
            }
            return false;
        }

        public int SpeedUpSlotCurrencyMissing(int slotId)
        {
            return CurrencyManager.Instance.CurrencyMissing(GetFavorCostToSpeedUpSlot(slotId), CurrencyManager.CurrencyType.FAVORPOINTS);
        }

        /// <summary>
        /// Has a side effect: when the queue is empty it starts a blocking ticket request (subject
        /// to the rate limit) and returns an empty string.
        /// </summary>
        private string GetNextTicketId()
        {
            if (!HasNextTicketId())
            {
                OrderBoardApiRequestObserver.MakeRequest(true);
                return string.Empty;
            }
            return _tickets.GetFirst().id;
        }


        private bool HasNextTicketId()
        {
            return (_tickets != null && _tickets.GetFirst() != null);
        }

        /// <summary>
        /// Returns null and changes nothing when the queue is empty; otherwise it returns the id of
        /// the ticket placed in the slot.
        /// </summary>
        private string PopTicketIntoSlot(int slotId, long cooldown = 0L)
        {
            var ticket = _tickets.GetFirst();
            if (ticket == null)
                return null;

            #region local integration

            _tickets.RemoveAt(0);

            // Removes the same ticket from the shared ticket list so the two queues stay aligned
            // for the next merge.
            Singleton<OrderTicketList>.Instance.PopTopTicket();

            var slotMessage = new SingleOrderSlotMessage();
            slotMessage.id = slotId;
            slotMessage.name = ticket.name;
            // Example: with now = 1000 and cooldown 60, startTime is 1000 and readyTime is 1060;
            // FillSlots passes 0, so new slots are ready at once.
            slotMessage.startTime = slotMessage.readyTime = TimeUtils.Now;
            slotMessage.readyTime += cooldown;
            slotMessage.rewards = ticket.rewards;
            slotMessage.ticketInfos = ticket.itemRequirements;

            // The else branch appends, so it expects slotId to equal the current count, which is
            // how FillSlots calls it.
            if (_slotList.Count > slotId)
            {
                _slotList[slotId] = new AppOrderSlot(slotMessage,this);
                Singleton<OrderSlotList>.Instance.Slots[slotId] = slotMessage;
            }
            else
            {
                _slotList.Add(new AppOrderSlot(slotMessage, this));
                Singleton<OrderSlotList>.Instance.AddSlot(slotMessage);
            }

            // do api call to get more tickets
            if (_tickets.Count < Singleton<OrderTicketList>.Instance.MinTickets)
            {
                // With MinTickets of 5 and one ticket left after the pop, the request blocks; with
                // two or more left it runs in the background.
                var blocking = _tickets.Count <= 1;
                OrderBoardApiRequestObserver.MakeRequest(blocking);
            }

            #endregion

            //This is done to block the player from using the tab while processing
            if (cooldown == AppConstants.Instance.OrderBoardDiscardSlotCooldown)
            {
                OrderboardHasDiscarded();
            }
            else if(cooldown == AppConstants.Instance.OrderBoardSubmitSlotCooldown) 
            {
                OrderboardHasSubmitted();
            }
            return ticket.id;
        }

        #endregion

        #region local integration via IOrderListener

        // IOrderListener processing
        public AppOrderSlot GetNextTicket(int slotId)
        {
            return null;
        }

        public int GetSlotCount()
        {
            return _slotList.Count;
        }

        public AppOrderSlot GetOrderSlotForIndex(int index)
        {
            // An index at or past the end yields null instead of throwing.
            if (_slotList.Count > index && (_slotList.Count != 0))
            {
                return _slotList[index];
            }
            return null;
        }
        public long GetCooldownForSlot(int slotId)
        {
            // Positive while the slot is cooling down, and zero or negative once it is ready.
            return GetOrderSlotForIndex(slotId).ReadyTime - TimeUtils.Now;
        }

        public List<IReward> GetLootRewards(int slotId)
        {
            // Slots that have never been completed get a new empty list, not null.
            if (!_slotLootRewards.ContainsKey(slotId))
                return new List<IReward>();
            return _slotLootRewards[slotId];
        }

        /// <summary>
        /// Idle also covers a board with no slots, since 0 equals the count. Example: three slots,
        /// one cooling down and two ready with one fully fulfilled while a ticket is queued, gives
        /// Finished. With none fulfilled it gives Boxing.
        /// </summary>
        public OrderBoardState GetCurrentState()
        {
            var itemMessage = OrderBoardItemMessage;
            if (itemMessage == null || UserInfo.Instance.Level < itemMessage.MinLevel) return OrderBoardState.Locked;

            var numInProgress = 0;
            var numFinished = 0;
            foreach (var slot in _slotList)
            {
                if (slot.ReadyTime > TimeUtils.Now)
                {
                    numInProgress++;
                }
                else if (CanCompleteSlot(slot.Id))
                {
                    numFinished++;
                }
            }

            if (numInProgress == _slotList.Count) return OrderBoardState.Idle;
            if (numFinished == 0) return OrderBoardState.Boxing;
            return OrderBoardState.Finished;
        }

        /// <summary>
        /// Forces the next NotifyStateChanges to broadcast even if the state has not changed.
        /// </summary>
        private void ResetOrderBoardState()
        {
            _prevState = OrderBoardState.INVALID;
        }

        private void NotifyStateChanges()
        {
            var newState = GetCurrentState();
            if (_prevState == newState) return;

            _prevState = newState;
            switch (newState)
            {
                case OrderBoardState.Idle:
                    OrderBoardReadyToProcess();
                    break;
                case OrderBoardState.Boxing:
                    OrderBoardProcessingOrders();
                    break;
                case OrderBoardState.Finished:
                    OrderBoardDoneProcessing();
                    break;
                case OrderBoardState.Locked:
                    OrderBoardLocked();
                    break;
            }

            OrderBoardStateUpdated(newState);
        }


        /// <summary>
        /// Reads the server slot messages in OrderSlotList, not _slotList, and does nothing while
        /// the board is locked by item or level.
        /// </summary>
        private void SlotUpdateTick()
        {
            var itemMessage = OrderBoardItemMessage;
            if (itemMessage == null) return;

            // Ignore the tick when the user could not have unlocked the board
            if (UserInfo.Instance.Level < itemMessage.MinLevel) return;


            var orderList = Singleton<OrderSlotList>.Instance;

            if (orderList.Slots == null) return;
            var slots = orderList.Slots;
            for (int i = 0; i < orderList.Slots.Length; i++)
            {
                NotifyOrderSlotReadyIfNecessary(slots[i]);
            }
        }

        /// <summary>
        /// Example: with an interval of 1.0 and readyTime 100, a tick at now = 100 fires
        /// (difference 0), but one at now = 101 does not (difference 1), so each expiry is reported
        /// once.
        /// </summary>
        private void NotifyOrderSlotReadyIfNecessary(SingleOrderSlotMessage slotMessage)
        {
            // not ready : ignore
            if (slotMessage.readyTime > TimeUtils.Now) return;

            // slot became ready more than a tick ago: ignore
            if (TimeUtils.Now - slotMessage.readyTime >= kOrderBoardSlotRefreshInterval) return;

            OrderBoardSlotBecameReady(slotMessage.id);
            // The state is rechecked so that a slot leaving its cooldown can move the board out of
            // Idle.
            NotifyStateChanges();
        }

        #endregion

        #region event callbacks

        /// <summary>
        /// Slots are rebuilt before tickets are merged, so the FillSlots calls see the new slot
        /// count. New AppOrderSlot objects replace the old ones.
        /// </summary>
        public void HandleGameContextUpdated(Dictionary<string, object> gameContextData)
        {
            if (ShouldUpdateOrderBoardSlotList(gameContextData))
            {
                var slotMessages = Singleton<OrderSlotList>.Instance.Slots;
                if (slotMessages == null) return;
                
                _slotList = new List<AppOrderSlot>();
                foreach (var slotMessage in slotMessages)
                {
                    var slot = new AppOrderSlot(slotMessage, this);
                    _slotList.Add(slot);
                   
                }

                FillSlots();
            }
            if (ShouldUpdateOrderBoardTicketList(gameContextData))
            {
                MergeOrderBoardTicketList();
                FillSlots();
            }
        }

        private bool ShouldUpdateOrderBoardTicketList(Dictionary<string, object> gameContextData)
        {
            // smart check: on contain key, on state change
            if (gameContextData.ContainsKey("OrderBoardTicketList")) return true;

            // Apart from an explicit key, a difference in size from the server list is taken as a
            // sign that the list changed.
            return _tickets.Count != Singleton<OrderTicketList>.Instance.GetTickets().Count;
        }

        private bool ShouldUpdateOrderBoardSlotList(Dictionary<string, object> gameContextData)
        {
            // smart check: on contain key, on state change
            if (gameContextData.ContainsKey("OrderBoardSlotList")) return true;

            return Singleton<OrderSlotList>.Instance.Slots != null && Singleton<OrderSlotList>.Instance.Slots.Length != _slotList.Count;
        }

        /// <summary>
        /// On the first merge (_lastTicket null) the whole server list is appended. Example with
        /// tickets left: local [B,C] and server [A,B,C,D] lead to A being popped, the local queue
        /// cleared, and B,C,D appended. Example with an empty local queue: last C and server
        /// [B,C,D,E] lead to B and C being popped, then D,E appended.
        /// </summary>
        private void MergeOrderBoardTicketList()
        {
            // we need to ensure the list contains only one instance of each orders in the right order.

            if (_lastTicket != null)
            {
                if (_tickets.Count > 0)
                {
                    while (Singleton<OrderTicketList>.Instance.PeekTopTicket() != _tickets.GetFirst().id)
                    {
                        Singleton<OrderTicketList>.Instance.PopTopTicket();
                        // Stops once the server list is empty, so an id that never appears ends
                        // with nothing appended.
                        if (!Singleton<OrderTicketList>.Instance.HasTickets()) break;
                    }
                    _tickets.Clear();
                }
                else
                {
                    while (Singleton<OrderTicketList>.Instance.PeekTopTicket() != _lastTicket)
                    {
                        Singleton<OrderTicketList>.Instance.PopTopTicket();
                        if (!Singleton<OrderTicketList>.Instance.HasTickets()) break;
                    }
                    // Also pops _lastTicket itself, which was already used, so only newer tickets
                    // are appended.
                    if (Singleton<OrderTicketList>.Instance.HasTickets())
                        Singleton<OrderTicketList>.Instance.PopTopTicket();
                }
            }

            foreach (var ticket in Singleton<OrderTicketList>.Instance.GetTickets())
                _tickets.Add(ticket);

            // Remembers the newest ticket so the next merge can skip past it.
            if (_tickets.GetLast() != null)
                _lastTicket = _tickets.GetLast().id;
        }

        public void HandleUserInfoChanged(UserInfo.UserInfoKeyType type)
        {
            if (type == UserInfo.UserInfoKeyType.Level)
            {
                var itemMessage = OrderBoardItemMessage;
                // A blocking refresh is requested only when the level equals the unlock level
                // exactly. FillSlots runs on every level change because the slot count depends on
                // level.
                if (itemMessage != null && UserInfo.Instance.Level == itemMessage.MinLevel)
                {
                    OrderBoardApiRequestObserver.MakeRequest(true);
                }
                FillSlots();
            }
        }

        /// <summary>
        /// Example: with 2 slots, a schedule of 4 for the level and 1 queued ticket, slot 2 is
        /// filled and recorded, slot 3 gets null, and the loop stops. Existing slots are never
        /// removed.
        /// </summary>
        private void FillSlots()
        {
            var level = UserInfo.Instance.Level;
            var slots = Singleton<OrderSlotSchedule>.Instance.GetDataForLevel(level);
            // Add enough tickets into empty board slots
            for (var i = _slotList.Count; i < slots; i++)
            {
                string tid = PopTicketIntoSlot(i);
                if (tid != null)
                {
                    IChangeEvent ce = new OrderBoardAddSlotChangeEventMessage(i, tid);
                    ChangeEventController.Instance.AddChangeEvent(ce);
                }
                else
                {
                    break;
                }
            }

            NotifyStateChanges();
        }

        private void HandleOnInitialCellsAddedToBoard(List<Cell> cells)
        {
            // Resetting first makes sure listeners get the current state even if it matches the
            // last one broadcast.
            ResetOrderBoardState();
            NotifyStateChanges();
        }

        #endregion

        #region order board items

        /// <summary>
        /// Gives items to ready slots in slot order, only to the first matching requirement of each
        /// slot, and returns what is left. Example: count 5, slot 0 missing 2 and slot 1 missing 3
        /// of 4: slot 0 is filled (3 left), slot 1 reaches 4 of 4, and 0 is returned.
        /// </summary>
        public int AddOrderItems(int itemId, int count)
        {
            for (int slotId = 0; slotId < GetSlotCount(); slotId++)
            {
                var slot = GetOrderSlotForIndex(slotId);
                if (slot.ReadyTime > TimeUtils.Now) continue; //If the slot is still cooling down.

                foreach (var required in slot.ItemRequirements)
                {
                    if (required.ItemId == itemId)
                    {
                        // When count equals the missing amount, the else branch adds it all and
                        // count drops to zero.
                        if (count > (required.RequiredCount - required.FulfilledCount))
                        {
                            count -= (required.RequiredCount - required.FulfilledCount);
                            required.FulfilledCount = required.RequiredCount;
                        }
                        else
                        {
                            required.FulfilledCount += count;
                            count = 0;
                        }

                        if (required.FulfilledCount >= required.RequiredCount)
                        {
                            NotifyStateChanges();
                        }

                        break;
                    }
                }

                if (count <= 0) //if all food is consumed, stop
                    break;
            }
            return count;
        }

        /// <summary>
        /// True when the item's base quantity does not exceed what ready slots still need. For
        /// example, quantity 2 against 3 needed is true and quantity 4 is false. An unknown item
        /// gives false.
        /// </summary>
        public bool CanOrderBoardConsumeServing(int itemId)
        {
            var itemMessage = AppItemList.Instance.LoadById(itemId);
            if (itemMessage != null)
            {
                if (itemMessage.BaseItem.GetQuantity() > GetCountConsumedByOrderBoard(itemId))
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts only slots that are not cooling down, and only the first matching requirement in
        /// each, which matches how AddOrderItems fills them.
        /// </summary>
        public int GetCountConsumedByOrderBoard(int itemId)
        {
            var count = 0;
            for (var slotId = 0; slotId < GetSlotCount(); slotId++)
            {
                if (GetCooldownForSlot(slotId) > 0) continue;

                var requiredItems = GetOrderSlotForIndex(slotId).ItemRequirements;
                foreach (var required in requiredItems)
                {
                    if (required.ItemId == itemId)
                    {
                        count += required.RequiredCount - required.FulfilledCount;
                        break;
                    }
                }
            }
            return count;
        }

        #endregion

        #region currency conversion

        public int GetFavorCostToSpeedUpSlot(int slotId)
        {
            var slot = GetOrderSlotForIndex(slotId);
            // Passes the full cooldown length, the slot's base cost and the remaining time to the
            // converter, with both durations cast to int.
            return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost((int)(slot.ReadyTime - slot.StartTime),
                slot.BaseFavorSpeedupCost, (int)GetCooldownForSlot(slot.Id));
        }

        /// <summary>
        /// For each unfulfilled requirement the cost is the first visible recipe's fertilizeCost
        /// plus its part favor cost scaled by missing/yield. Example: 3 missing, yield 2 and parts
        /// costing 10 give 5 + 15 = 20 with a fertilizeCost of 5. Items with no visible recipe, or
        /// with no product item, add nothing.
        /// </summary>
        public int GetPartialCompleteFavorCost(int slotId)
        {
            var slot = _slotList[slotId];
            var totalFavorPoints = 0;

            foreach (var itemRequired in slot.ItemRequirements)
            {
                if (itemRequired.FulfilledCount >= itemRequired.RequiredCount) continue;

                var recipeOutputList = Singleton<AppCraftList>.Instance.GetCraftsWithResult(itemRequired.ItemId);
                recipeOutputList.RemoveAll(craft => craft.isHidden); // if hidden, do not take into account
                if (recipeOutputList.Count == 0) continue;

                var recipe = recipeOutputList[0];

                var favorPointsToMake = 0;
                foreach (var part in recipe.BaseCraft.parts)
                {
                    var craftPart = ConstructablePartFactory.GetFactory().MakeConstructablePart(part.itemId, part.quantity);
                    var partItem = AppItemList.Instance.LoadById(craftPart.PartId);
                    favorPointsToMake += partItem.CellBoardItem.favorCost*craftPart.QuantityNeeded;
                }

                var craftResultItemMessage = AppItemList.Instance.LoadById(recipe.BaseCraft.product.itemId);
                if (craftResultItemMessage == null) continue;

                var missingRatio = (float) (itemRequired.RequiredCount - itemRequired.FulfilledCount)/
                                   recipe.Yield;
                // The cast truncates, so a ratio of 1.5 on parts costing 7 adds 10, not 10.5.
                totalFavorPoints += recipe.BaseCraft.fertilizeCost + (int) (missingRatio*favorPointsToMake);
            }

            return totalFavorPoints;
        }

        #endregion
    }
}
