/*
 * Camera image effect that, on each rendered frame, passes the ramp texture and ramp offset to the
 * base class's material. It then blits source to destination through that material.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
	public class Grayscale : ImageEffectBase
	{
		public Texture textureRamp;
		public float rampOffset;

		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			material.SetTexture("_RampTex", textureRamp);
			material.SetFloat("_RampOffset", rampOffset);
			Graphics.Blit (source, destination, material);
		}
	}
}
