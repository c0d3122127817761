/*
 * Describes an ingredient-collection event that carries an item id and a quantity, and reports
 * itself under the identifier "CollectedIngredient". Besides instances built with the
 * constructors, GetSharedEvent hands out one lazily created instance that all callers share. That
 * instance starts with ItemId and Quantity at 0, and a caller that sets them changes them for
 * every other holder.
 */
using System;
using Belsavel.Core;

namespace Belsavel.Events
{
    internal class CollectIngredientEvent : IEvent, IItemMatchable
    {
        // Singleton
        private static CollectIngredientEvent _sharedEvent = null;

        public CollectIngredientEvent ()
        {
        }

        /// <summary>
        /// Quantity defaults to 1, so new CollectIngredientEvent(5) gives the same values as new
        /// CollectIngredientEvent(5, 1).
        /// </summary>
        public CollectIngredientEvent(int ingredientId) : this(ingredientId, 1)
        {   
        }

        public CollectIngredientEvent(int ingredientId, int quantity)
        {
            ItemId = ingredientId;
            Quantity = quantity;
        }

        #region IItemMatchable implementation

        public int ItemId 
        {
            get; 
            set; 
        }

        public int Quantity
        {
            get;
            set;
        }
        
        #endregion
        
        #region IMatchable implementation
		
        public string GetEventIdentifier ()
        {
            return "CollectedIngredient";
        }
        #endregion

        static Object _lock = new Object();
        public static CollectIngredientEvent GetSharedEvent()
        {
            if(_sharedEvent == null)
            {
                lock(_lock)
                {
                    if(_sharedEvent == null)
                    {
                        _sharedEvent = new CollectIngredientEvent();
                    }
                }
            }
            return _sharedEvent;
        }
    }
}
