using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// The back button does nothing while this view shows.
	/// </summary>
	public class AndroidBackNoOpBehavior : MonoBehaviour
	{
	}
}
