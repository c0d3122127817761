using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Hides every call-to-action marker on the board while a dialog covers it, and shows them
	/// again.
	/// </summary>
	public static class CTABehaviour
	{
		private static bool _ctasEnabled = true;

		public static bool AreCTAsEnabled
		{
			get { return _ctasEnabled; }
		}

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
			_ctasEnabled = active;
			foreach (var cta in Object.FindObjectsOfType<CTATappableBehaviour>())
			{
				cta.SetMarkerActive(active);
			}
		}
	}
}
