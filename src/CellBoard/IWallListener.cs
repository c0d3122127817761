/*
 * Receives wall tile swaps, with the old and new block, and wall deco additions and removals.
 */
namespace Belsavel.CellBoard
{
	public interface IWallListener
	{
		void WallTileSwitched(WallBlock oldBlock, WallBlock newBlock);

        void WallDecoAdded(IEditableGridItem deco);
        
		void WallDecoRemoved(IEditableGridItem deco);
	}
}
