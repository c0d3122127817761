/*
 * Builds a Unity layer mask from layer names via LayerMask.GetMask.
 */
using UnityEngine;

namespace Belsavel.Game
{
	public static class LayerMaskExtensions
	{
		public static LayerMask NamesToMask(params string[] layerNames)
		{
			return LayerMask.GetMask(layerNames);
		}
	}
}
