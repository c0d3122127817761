using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// A decoration that hangs on a wall tile.
	/// </summary>
	public class WallDecoBlock : MonoBehaviour
	{
	}
}
