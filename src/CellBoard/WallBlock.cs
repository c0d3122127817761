using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One tile of the bakery's wall; wall decorations such as the door hang on it.
	/// </summary>
	public class WallBlock : MonoBehaviour
	{
	}
}
