namespace Belsavel.Core
{
    /// <summary>
    /// Enum types for defining direction.
    /// This order allows for easier transition with Angle/CellHeading
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Values run 0 to 3 in this order, and reordering changes them.
        /// </summary>
        Down,
        Up,
        Left,
        Right
    }
}
