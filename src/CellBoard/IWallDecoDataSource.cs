using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Every lookup takes the wall's Quaternion rotation along with a position given as a Vector3,
	/// an IntVector2 or a float x and y. IsWallDecoPlacementValid sees the deco only as an
	/// IGridObject, so through this type it can inspect only the deco's GridPosition, Size and
	/// GridRotation.
	/// </summary>
	public interface IWallDecoDataSource
	{
		/// <summary>
		/// Gets the wall with coordinates.
		/// </summary>
		/// <returns>The wall with coordinates.</returns>
		/// <param name="pos">Position.</param>
		/// <param name="rot">The Roatation of the Wall.</param>
		WallBlock GetWallWithCoordinates(Vector3 pos, Quaternion rot);
		
		/// <summary>
		/// Gets the wall with coordinates.
		/// </summary>
		/// <returns>The wall with coordinates.</returns>
		/// <param name="gridPosition">Grid position.</param>
		/// <param name="rot">The Roatation of the Wall.</param>
		WallBlock GetWallWithCoordinates(IntVector2 gridPosition, Quaternion rot);
			
		/// <summary>
		/// Gets the wall with coordinates.
		/// </summary>
		/// <returns>The wall with coordinates.</returns>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="rot">The Roatation of the Wall.</param>
		WallBlock GetWallWithCoordinates(float x, float y, Quaternion rot);
		
		/// <summary>
		/// Gets the projected wall with coordinates.
		/// </summary>
		/// <returns>The projected wall with coordinates.</returns>
		/// <param name="pos">Position.</param>
		/// <param name="rot">The Roatation of the Wall.</param>
		WallBlock GetProjectedWallWithCoordinates(Vector3 pos, Quaternion rot);
		
		/// <summary>
		/// Determines whether this is wall deco placement valid.
		/// NOTE: This will check for if the deco itself is visible
		/// </summary>
		/// <returns><c>true</c> if this is wall deco placement valid; otherwise, <c>false</c>.</returns>
		/// <param name="gridObject">Grid object.</param>
		bool IsWallDecoPlacementValid(IGridObject gridObject);
	}
}
