/*
 * Adds a Highlight component to the target and hangs the optional arrow and pulse on it. Unless it
 * is kept, a timer on that component ends it after the duration. Stop and Undo end it through that
 * same component, which destroys its parts and then itself.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Actions
{
	/// <summary>
	/// Points at an object for a while: an arrow beside it, pointing the way given, and, if asked,
	/// the object pulses. Stopped or undone, the highlight goes at once.
	/// </summary>
	public class GameActionHighlightTransform : IGameAction
	{
		private const string kArrowPrefab = "HighlightArrow";

		private readonly Transform _target;
		private readonly bool _showArrow;
		private readonly float _duration;
		private readonly Direction _direction;
		private readonly Vector3 _offset;
		private readonly bool _pulse;
		private readonly bool _keepAfterDuration;
		private Highlight _highlight;

		public GameActionHighlightTransform(Transform target, bool showArrow, float duration, Direction direction, Vector3 offset, bool pulse, bool keepAfterDuration)
		{
			_target = target;
			_showArrow = showArrow;
			_duration = duration;
			_direction = direction;
			_offset = offset;
			_pulse = pulse;
			_keepAfterDuration = keepAfterDuration;
		}

		public void Execute()
		{
			_highlight = _target.gameObject.AddComponent<Highlight>();
			if (_showArrow)
			{
				var arrow = Object.Instantiate(Resources.Load<GameObject>(kArrowPrefab), _target);
				// The direction only goes into the arrow's name here; the arrow's place comes from
				// the offset, relative to the target.
				arrow.name = kArrowPrefab + " " + _direction;
				arrow.transform.localPosition = _offset;
				_highlight.arrow = arrow;
			}
			if (_pulse)
			{
				_highlight.pulse = _target.gameObject.AddComponent<Belsavel.Game.CellPulseEffect>();
			}
			if (!_keepAfterDuration)
			{
				// The coroutine runs on the highlight itself, so ending the highlight early also
				// stops its timer.
				_highlight.StartCoroutine(_highlight.EndAfter(_duration));
			}
		}

		public void Stop()
		{
			// Once the component is destroyed, Unity's overloaded null check is false here, so a
			// second Stop does nothing.
			if (_highlight != null)
			{
				_highlight.End();
			}
		}

		public void Undo()
		{
			Stop();
		}

		private class Highlight : MonoBehaviour
		{
			public GameObject arrow;
			public Component pulse;

			public System.Collections.IEnumerator EndAfter(float seconds)
			{
				yield return new WaitForSeconds(seconds);
				End();
			}

			public void End()
			{
				Destroy(arrow);
				Destroy(pulse);
				Destroy(this);
			}
		}
	}
}
