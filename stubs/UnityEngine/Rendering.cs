// Stand-ins for Unity's rendering objects (Camera, Screen, Ray, Light, Texture, RenderTexture, Material, Graphics): nothing renders; they keep what the game sets on them.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// A perspective camera; it maps screen points with plain math.
	/// </summary>
	public class Camera : Behaviour {
		internal readonly RenderTexture _source = new RenderTexture();
		internal readonly RenderTexture _destination = new RenderTexture();

		public float fieldOfView { get; set; } = 60f;

		/// <summary>
		/// The first active, enabled camera.
		/// </summary>
		public static Camera main {
			get { return PlayerLoop.ActiveComponents<Camera>().Find(camera => camera.enabled); }
		}

		/// <summary>
		/// The ray from the camera through a screen point (pixels from the bottom left).
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float tanHalf = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * tanHalf * aspect, (position.y / Screen.height * 2f - 1f) * tanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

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

	/// <summary>
	/// A phone's screen held sideways, in pixels.
	/// </summary>
	public static class Screen {
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}
	}

	public struct Ray {
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}

		public Vector3 origin { get; }

		public Vector3 direction { get; }

		public Vector3 GetPoint(float distance) {
			return origin + distance * direction;
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer {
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
