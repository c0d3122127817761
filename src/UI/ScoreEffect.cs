/*
 * Eases a displayed score toward a target total: AddScore raises the target, and each frame Update
 * moves the shown value toward it and writes it into the sibling FontController's text.
 * ForceSetScore sets both values at once, with no easing.
 */
using UnityEngine;

namespace Belsavel.UI {
	#region class
	[RequireComponent(typeof(FontController))]
	public class ScoreEffect : MonoBehaviour {
		
		#region private
		private FontController _textCache;
		private float _curScore;
		private float _desiredScore;
		#endregion

		#region properties
		public float Score {
			get {
				return _desiredScore;
			}
		}
		#endregion

		#region inspector fields
		public KeyCode DebugAddScore = KeyCode.A;
		[Range(0.1f, 10.0f)]
		public float Speed = 1.0f;
		#endregion

		#region event functions
		void Start() {
			_textCache = this.GetComponent<FontController>();
			if (!_textCache) {
				Destroy(this);
				return;
			}

			_textCache.text = "0";
		}
		
		void Update() {
			if (Input.GetKeyDown(DebugAddScore)) {
				AddScore(Random.value * 1000.0f);
			}

			if (_curScore == _desiredScore) {
				return;
			}

			_curScore = Mathf.Lerp(_curScore, _desiredScore, Time.deltaTime * Speed);
			// Lerp only closes a fraction of the gap each frame, so within 1 the value snaps to
			// the target and the equality check above stops further updates; a lowered target
			// snaps at once.
			if (_curScore > _desiredScore - 1.0f) {
				_curScore = _desiredScore;
			}

			SetScore(_curScore);
		}
		#endregion

		public void AddScore(float val) {
			_desiredScore += val;
		}
		public void SetScore(float val) {
			// "#,0" rounds to a whole number with group separators, e.g. 1234.6 shows as 1,235
			// under an English culture.
			_textCache.text = val.ToString("#,0");
		}
		public void ForceSetScore(float val) {
			_curScore = val;
			_desiredScore = val;
			SetScore(_curScore);
		}
	}
	#endregion
}
