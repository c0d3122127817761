using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The list of a timed order set's items.
	/// </summary>
	public class TimedOrderSetItemCollectionView : MonoBehaviour
	{
	}
}
