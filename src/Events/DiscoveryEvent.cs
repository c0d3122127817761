/*
 * Describes a discovery-learned event, reported as "LearnedDiscovery", whose matchable ItemId is a
 * read-only view of DiscoveryId. GetSharedEvent returns one lazily created instance that all
 * callers share, starting with DiscoveryId 0.
 */
using System;
using Belsavel.Core;

namespace Belsavel.Events
{
    internal class DiscoveryEvent : IEvent, IItemMatchable
    {
        // Singleton
        private static DiscoveryEvent _sharedEvent = null;

        public DiscoveryEvent ()
        {
        }

        public DiscoveryEvent(int discoveryId)
        {
            DiscoveryId = discoveryId;
        }

        #region IItemMatchable implementation

        public int DiscoveryId 
        {
            get; 
            set; 
        }

        /// <summary>
        /// ItemId has no setter, so the matched id is changed by setting DiscoveryId, and ItemId
        /// always returns that same value.
        /// </summary>
        public int ItemId
        {
            get{ return DiscoveryId; }
        }

        #endregion
        
        #region IMatchable implementation
        
        public string GetEventIdentifier ()
        {
            return "LearnedDiscovery";
        }
        #endregion

        static Object _lock = new Object();
        public static DiscoveryEvent GetSharedEvent()
        {
            if(_sharedEvent == null)
            {
                lock(_lock)
                {
                    if(_sharedEvent == null)
                    {
                        _sharedEvent = new DiscoveryEvent();
                    }
                }
            }
            return _sharedEvent;
        }
    }
}
