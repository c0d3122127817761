/*
 * Callbacks for a stored ground block and a switched ground tile.
 */
namespace Belsavel.CellBoard
{
	public interface IGroundListener
	{
		void StoredGroundBlock(GroundBlock block);
		void GroundTileSwitched(GroundBlock block);
	}
}
