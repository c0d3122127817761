using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's start: the one component of the start scene. It creates the managers that the
	/// scene would hold and sets them going.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
	}
}
