/*
 * OnParentDecoration receives the new wall, and OnDeparentDecoration the previous one.
 */
namespace Belsavel.CellBoard
{
    public interface IWallDecoration
    {
        void OnParentDecoration(WallBlock wall);

        void OnDeparentDecoration(WallBlock oldWall);
    }
}
