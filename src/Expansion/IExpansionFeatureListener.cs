using Belsavel.CellBoard;

namespace Belsavel.Expansion
{
    /// <summary>
    /// Start returns false to refuse, while Finish cannot refuse. Finish also passes a ground tile
    /// id.
    /// </summary>
    public interface IExpansionFeatureListener
    {
        /// <summary>
        /// Starts the user expansion.
        /// 
        /// This will return true if it is okay to start the expansion.
        /// </summary>
        /// <returns><c>true</c>, if user expansion was started, <c>false</c> otherwise.</returns>
        /// <param name="expansionId">Expansion identifier.</param>
        bool StartUserExpansion(int expansionId);

        void FinishUserExpansion(int expansionId, int groundTileId);
    }
}
