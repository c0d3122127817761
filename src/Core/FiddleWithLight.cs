/*
 * Ping-pongs a blend factor between 0 and 1 each frame, tinting the sibling Light between two
 * serialized colors and rotating it, with the rotation reversed on the downward sweep; Awake
 * caches the Light that Update uses.
 */
namespace Belsavel.Core {
	using UnityEngine;

	public class FiddleWithLight : MonoBehaviour {
		const float PI = 3.14159f;

		[SerializeField] Color color1;
		[SerializeField] Color color2;

		[SerializeField] Vector3 angle1;
		[SerializeField] Vector3 angle2;
	
		Light _lightRef;
		float interp;
		bool up = true;

		void Awake () {
			this._lightRef = this.gameObject.GetComponent<Light>();
		}
	
		void Update () {

			if(up)
				interp += 0.008f;
			else 
				interp -= 0.008f;

			// The direction flips only after the factor overshoots, for example to about 1.008,
			// and Mathf.Lerp clamps it.
			if(interp > 1.0f && up)
				up = false;
			else if(interp < 0.0f && !up)
				up = true;

			Color newColor;

			newColor = new Color();
			newColor.r = Mathf.Lerp(this.color1.r, this.color2.r, interp);
			newColor.g = Mathf.Lerp(this.color1.g, this.color2.g, interp);
			newColor.b = Mathf.Lerp(this.color1.b, this.color2.b, interp);

			_lightRef.color = newColor;

			if(up)
				_lightRef.transform.Rotate(interp * 0.2f,interp * 0.4f,interp * 0.4f );
			else 
				_lightRef.transform.Rotate(-interp * 0.2f,-interp * 0.4f,-interp * 0.4f );

		}	
	}
}
