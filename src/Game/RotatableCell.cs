using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Marks a cell that may be turned while it is edited.
	/// </summary>
	public class RotatableCell : MonoBehaviour
	{
	}
}
