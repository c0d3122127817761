using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Hides every call-to-action marker on the board while a dialog covers it, and shows them
	/// again.
	/// </summary>
	public static class CTABehaviour
	{
		public static bool AreCTAsEnabled { get; private set; } = true;

		public static void DisableCTAs()
		{
			SetCTAsActive(false);
		}

		public static void EnableCTAs()
		{
			SetCTAsActive(true);
		}

		private static void SetCTAsActive(bool active)
		{
			AreCTAsEnabled = active;
			foreach (var cta in Object.FindObjectsOfType<CTATappableBehaviour>())
			{
				cta.SetMarkerActive(active);
			}
		}
	}
}
