namespace Belsavel.Game
{
    /// <summary>
    /// Integer category codes 0 to 5; as compile-time constants, they can be used as switch case
    /// labels.
    /// </summary>
    public static class LocalNotificationCategory
    {
        public const int kCooking = 0;
        public const int kGrocer = 1;
        public const int kConstruction = 2;
        public const int kExpansion = 3;
        public const int kSpecialCharacter = 4;
        public const int kAppReminder = 5;
    }
}
