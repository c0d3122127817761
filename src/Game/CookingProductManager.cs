/*
 * Keeps a shared list of counters and matches cooked food and customers to them. Each counter adds
 * itself through RegisterCounter and gets back a disposable that removes it from the same list, so
 * a counter is in the list only between those two calls. Every lookup walks the list in
 * registration order. Cooked food goes to a counter that already holds that food id, or else to
 * the first free counter. Customers take the first counter with a serving, or a random counter
 * that has food.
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
    public class CookingProductManager : Singleton<CookingProductManager>
    {
        /// <summary>
        /// Every CounterUnsubscriber holds this same list by reference, so disposing one removes
        /// the counter from here directly.
        /// </summary>
        List<CounterCellBehaviour> _counters = new List<CounterCellBehaviour>();

        //--- Connects the product with the appropriate counter
        public CounterCellBehaviour BestAvailableCounter(int foodItemId)
        {
            //- look for a counter with existing food, or if not, return the first available counter
            CounterCellBehaviour firstAvailableCounter = null;
            // A match on food id returns at once, even after a free counter was seen; e.g. with
            // counters [free, holding id 5], asking for id 5 returns the second one.
            foreach (var counter in _counters)
            {
                if (counter.CanStackFood(foodItemId))
                {
                    return counter;
                }

                if (firstAvailableCounter == null && counter.IsCounterFree)
                {
                    firstAvailableCounter = counter;
                }
            }
            return firstAvailableCounter;
        }

        public CounterCellBehaviour NextRandomCounterWithFood()
        {
            var counters = CountersWithFood();
            if (counters.IsEmpty())
            {
                return null;
            }
            // Random.Range with int bounds excludes the upper bound, so the index is always a
            // valid element.
            int randomCounterIndex = UnityEngine.Random.Range(0, counters.Count);
            return counters[randomCounterIndex];
        }

        //--- Connects the customer with a counter
        public CounterCellBehaviour NextCounterWithFood()
        {
            foreach (var counter in _counters)
            {
                if (counter.CanServeFood(1))
                {
                    return counter;
                }
            }
            return null;
        }

        public List<CounterCellBehaviour> CountersWithFood()
        {
            var counters = new List<CounterCellBehaviour>();
            foreach (var counter in _counters)
            {
                // A counter counts only when it has both a food id and at least one queued
                // serving, since the two are stored separately.
                if (counter.SecondaryItemId > 0 && counter.TotalOrderQuantity > 0)
                {
                    counters.Add(counter);
                }
            }
            return counters;
        }

        public IDisposable RegisterCounter(CounterCellBehaviour counterBehaviour)
        {
            _counters.Add(counterBehaviour);
            return new CounterUnsubscriber(_counters, counterBehaviour);
        }

        class CounterUnsubscriber : IDisposable
        {
            List<CounterCellBehaviour> _counters;
            CounterCellBehaviour _counter;

            public CounterUnsubscriber(List<CounterCellBehaviour> counters, CounterCellBehaviour counter)
            {
                _counters = counters;
                _counter = counter;
            }

            public void Dispose()
            {
                if (_counters == null)
                {
                    return;
                }
                _counters.Remove(_counter);
            }
        }
    }
}
