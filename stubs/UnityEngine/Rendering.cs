// Stand-ins for Unity's rendering objects (Camera, Light, Texture, RenderTexture, Material, Graphics): nothing renders; they keep what the game sets on them.
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		internal readonly RenderTexture _source = new RenderTexture();
		internal readonly RenderTexture _destination = new RenderTexture();

		/// <summary>
		/// After the frame, the scripts on the camera's object get OnRenderImage, as image effects
		/// do in Unity.
		/// </summary>
		internal void Render() {
			foreach (var script in gameObject._components.ToArray()) {
				if (script is MonoBehaviour behaviour && behaviour.isActiveAndEnabled) {
					behaviour.Send("OnRenderImage", _source, _destination);
				}
			}
		}
	}

	public class Light : Behaviour {
		public Color color { get; set; }
	}

	public class Texture : Object {
	}

	public class RenderTexture : Texture {
		internal Texture _drawnFrom;
		internal Material _drawnWith;
	}

	public class Material : Object {
		internal readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		internal readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		public void SetTexture(string name, Texture value) {
			_textures[name] = value;
		}

		public void SetFloat(string name, float value) {
			_floats[name] = value;
		}
	}

	public static class Graphics {
		/// <summary>
		/// Records that the destination was drawn from the source through the material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) {
			dest._drawnFrom = source;
			dest._drawnWith = mat;
		}
	}
}
