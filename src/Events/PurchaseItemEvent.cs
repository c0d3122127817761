/*
 * Describes an item-purchase event, reported as "PurchaseItem", that carries the purchased item's
 * id. GetSharedEvent returns one lazily created shared instance whose ItemId starts at 0.
 */
using System;
using Belsavel.Core;

namespace Belsavel.Events
{
    internal class PurchaseItemEvent : IEvent, IItemMatchable
    {
        // Singleton
        private static PurchaseItemEvent _sharedEvent = null;

        public PurchaseItemEvent ()
        {
        }

        public PurchaseItemEvent(int itemId)
        {
            ItemId = itemId;
        }

        #region IItemMatchable implementation

        public int ItemId 
        {
            get; 
            set; 
        }

        #endregion
        
        #region IMatchable implementation
        
        public string GetEventIdentifier ()
        {
            return "PurchaseItem";
        }
        #endregion

        static Object _lock = new Object();
        public static PurchaseItemEvent GetSharedEvent()
        {
            // The outer null check skips the lock once the instance exists; the inner check under
            // the lock stops two threads that both saw null from creating two instances.
            if(_sharedEvent == null)
            {
                lock(_lock)
                {
                    if(_sharedEvent == null)
                    {
                        _sharedEvent = new PurchaseItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }
    }
}
