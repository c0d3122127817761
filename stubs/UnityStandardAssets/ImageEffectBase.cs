// Stand-in for the base class of Unity's standard-asset image effects: it gives each effect its own material.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {

	public class ImageEffectBase : MonoBehaviour {
		Material _material;

		protected Material material {
			get {
				if (_material == null) {
					_material = new Material();
				}
				return _material;
			}
		}
	}
}
