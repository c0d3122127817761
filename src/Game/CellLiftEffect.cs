using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Holds its cell's item a little above the floor while it is edited; it comes down when the
	/// effect goes.
	/// </summary>
	public class CellLiftEffect : MonoBehaviour
	{
		private const float kLiftHeight = 0.5f;

		private Transform _item;

		void Awake()
		{
			_item = GetComponent<Belsavel.CellBoard.Cell>().item.transform;
			_item.localPosition += Vector3.up * kLiftHeight;
		}

		void OnDestroy()
		{
			_item.localPosition -= Vector3.up * kLiftHeight;
		}
	}
}
