namespace Belsavel.Items
{
    public static class ItemFlags
    {
        // The following flags are deprecated
        public const int FLAG_LOOT			= (1 << 2);
        /// <summary>
        /// Bit values: LOOT is 4 and STORABLE is 8.
        /// </summary>
        public const int FLAG_STORABLE		= (1 << 3);

        // The following flags censor the user interface for the items with this specific flag
        // Please only User these flags when defining items that must not be sold or moved
        public const int FLAG_NONSELLABLE	= (1 << 23);
        /// <summary>
        /// NONSELLABLE is 8388608 and NONMOVABLE is 16777216; test each with a bitwise AND.
        /// </summary>
        public const int FLAG_NONMOVABLE	= (1 << 24);
    }
}
