using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Looks after the pickups (doobers) that lie on the board until they are collected.
	/// </summary>
	public class DooberController : MonoBehaviour
	{
	}
}
