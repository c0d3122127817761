/*
 * Frame component tests build bare GameObjects, add one component, run frames and read what it
 * changed: a light's colour and rotation, a follower's position, and a camera image drawn through
 * a grayscale material. The stub classes record the textures, floats, source and material of each
 * draw, so these can be checked.
 */
using Belsavel.Core;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Game.Tests
{
	public class FrameComponentsTests : Scene
	{
		[Fact]
		public void FiddleWithLightSweepsTheColourThereAndBackAndTurnsTheLight()
		{
			var lamp = new GameObject("Lamp");
			var light = lamp.AddComponent<Light>();
			var fiddle = lamp.AddComponent<FiddleWithLight>();
			SetField(fiddle, "color2", new Color { r = 1f, g = 0.5f });

			RunFrames(1);
			// After one frame r is 0.008 of color2's 1 and g is 0.008 of its 0.5, so the sweep is
			// 1/125 of the way along.
			Assert.Equal(0.008f, light.color.r, 4);
			Assert.Equal(0.004f, light.color.g, 4);

			RunFrames(124);
			// After 125 frames the sweep reaches its far end, where r = 1.
			Assert.Equal(1f, light.color.r, 3);
			Assert.True(light.transform.rotation.y > 0.1f);

			RunFrames(75);
			// 75 frames on the way back give r = 1 - 75/125 = 0.4.
			Assert.Equal(0.4f, light.color.r, 3);
		}

		[Fact]
		public void TransformFollowerKeepsTheFollowerBelowTheLeadWhileBothAreSet()
		{
			var lead = new GameObject("Lead").transform;
			var follower = new GameObject("Follower").transform;
			var follow = new GameObject("Follow").AddComponent<TransformFollower>();
			follow.LeadTransform = lead;
			follow.FollowTransform = follower;
			lead.position = new Vector3(1f, 2f, 3f);

			RunFrames(1);
			// With the lead at (1, 2, 3) the follower sits at y 1.1, 0.9 below the lead, and takes
			// the lead's z of 3.
			Assert.Equal(1.1f, follower.position.y, 4);
			Assert.Equal(3f, follower.position.z, 4);

			follow.LeadTransform = null;
			RunFrames(1);
			// Once the lead is null, the component disables itself.
			Assert.False(follow.enabled);
		}

		[Fact]
		public void GrayscaleDrawsTheCameraImageThroughItsRampMaterial()
		{
			var cameraObject = new GameObject("Camera");
			var camera = cameraObject.AddComponent<Camera>();
			var grayscale = cameraObject.AddComponent<Grayscale>();
			grayscale.textureRamp = new Texture();
			grayscale.rampOffset = 0.25f;

			RunFrames(1);
			// material is protected on ImageEffectBase, so reflection reads it. The stub creates
			// it on first use and keeps it.
			var material = (Material)typeof(ImageEffectBase).GetProperty("material", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(grayscale);
			Assert.Same(grayscale.textureRamp, material._textures["_RampTex"]);
			Assert.Equal(0.25f, material._floats["_RampOffset"]);
			// The camera's source image is drawn into its destination with that same material.
			Assert.Same(camera._source, camera._destination._drawnFrom);
			Assert.Same(material, camera._destination._drawnWith);
		}
	}
}
