/*
 * Named integer codes 1000 to 1005 identify the source of a buy-all-items change event.
 */
namespace Belsavel.Game
{
    public static class AppBuyAllItemsChangeEventSource
    {
        public static int EXPANSION = 1000;
        public static int COOKING = 1001;
        public static int MIXING = 1002;
        public static int GROCER_REPAIR = 1003;
        public static int GROCER_UPGRADE = 1004;
        public static int COIN_UPSELL = 1005;
    }
}
