/*
 * Ten distinct integer priorities, numbered 0 to 9 in declaration order; as constants, they
 * compile into their callers and can serve as switch labels.
 */
namespace Belsavel.Game
{
    public static class LocalNotificationPriority
    {
        public const int kGrocerRepaired = 0;
        public const int kExpansionComplete = 1;
        public const int kApplianceFinished  = 2;
        public const int kAllItemsCooked = 3;
        public const int kSpecialCustomersReminder = 4;
        public const int kAppReminder = 5;
        public const int kAllItemsRestocked = 6;
        public const int kItemCooked = 7;
        public const int kItemRestocked = 8;
        public const int kCoffeeRefilled = 9;
    }
}
