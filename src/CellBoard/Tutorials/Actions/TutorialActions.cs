// The grocer's tutorial action uses this namespace of the cell board's tutorial actions, none of
// which it calls: none is in this fragment.
namespace Belsavel.CellBoard.Tutorials.Actions
{
}
