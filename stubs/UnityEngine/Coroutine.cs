// Stand-in for Unity's coroutines: Coroutine, YieldInstruction and WaitForSeconds, stepped by the player loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) {
			_seconds = seconds;
		}
	}

	/// <summary>
	/// Yielding null waits a frame, WaitForSeconds waits on the simulated clock, a nested
	/// IEnumerator runs in place, and a Coroutine is waited for until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour _owner;
		readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
		int _resumeFrame;
		float _resumeTime;
		Coroutine _awaited;

		internal bool IsDone { get; private set; }

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			_owner = owner;
			_routines.Push(routine);
		}

		internal bool IsReady {
			get { return Time.frameCount >= _resumeFrame && Time.time >= _resumeTime && (_awaited == null || _awaited.IsDone); }
		}

		internal void Stop() {
			IsDone = true;
			_routines.Clear();
		}

		internal void Step() {
			_awaited = null;
			while (!IsDone && _routines.Count > 0) {
				var routine = _routines.Peek();
				bool more;
				try {
					more = routine.MoveNext();
				}
				catch (System.Exception e) {
					Debug.LogException(e);
					break;
				}
				if (IsDone) {
					return;
				}
				if (!more) {
					_routines.Pop();
					continue;
				}
				var yielded = routine.Current;
				if (yielded is IEnumerator nested) {
					_routines.Push(nested);
					continue;
				}
				_resumeFrame = Time.frameCount + 1;
				_resumeTime = yielded is WaitForSeconds wait ? Time.time + wait._seconds : 0f;
				_awaited = yielded as Coroutine;
				return;
			}
			Stop();
			_owner._coroutines.Remove(this);
		}
	}
}
