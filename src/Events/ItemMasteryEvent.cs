/*
 * Holds an item id and the mastery level it reached; ItemMasteryManager broadcasts a new one
 * through EventManager on each level gain. GetSharedEvent lazily creates one empty instance for
 * all callers, and GetEventIdentifier returns a fixed string.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
	class ItemMasteryEvent : IEvent, IItemMatchable
	{
	    static ItemMasteryEvent _sharedEvent;
		static object _lock = new object ();

		public ItemMasteryEvent ()
		{ 

		}

		public ItemMasteryEvent (int itemId, int masteryLevel)
		{
			ItemId = itemId;
			MasteryLevel = masteryLevel;
		}

		public int ItemId { get; set; }
		public int MasteryLevel { get; set; }

		// share one instance for all events
	    public static ItemMasteryEvent GetSharedEvent ()
		{
	        // The unlocked check skips locking once the instance exists; the locked check stops
	        // two threads from each creating one.
	        if (_sharedEvent == null) {
	            lock(_lock) {
	                // double check lock
	                if (_sharedEvent == null) {
	                    _sharedEvent = new ItemMasteryEvent();
					}
				}
			}
				
	        return _sharedEvent;
		}
		
		public string GetEventIdentifier ()
		{
			return "ItemMasteryEvent";
		}
	}
}
