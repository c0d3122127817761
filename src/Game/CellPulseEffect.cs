using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes its cell swell and shrink a little, twice a second, to show that it is the one in use;
	/// its size comes back when the effect goes.
	/// </summary>
	public class CellPulseEffect : MonoBehaviour
	{
		private const float kAmplitude = 0.05f;
		private const float kFrequency = 2f;

		private Vector3 _scale;

		void Awake()
		{
			_scale = transform.localScale;
		}

		void Update()
		{
			transform.localScale = _scale * (1f + kAmplitude * Mathf.Sin(Time.time * kFrequency * 2f * Mathf.PI));
		}

		void OnDestroy()
		{
			transform.localScale = _scale;
		}
	}
}
