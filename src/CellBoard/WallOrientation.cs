/*
 * Wall axis: NONE is 0 and the default, X is 1 and Z is 2.
 */
namespace Belsavel.CellBoard
{
	public enum WallOrientation
	{
		NONE = 0,
		X = 1,
		Z = 2
	}
}
