/*
 * Registers a GameObject through AddHandler.
 */
using UnityEngine;

namespace Belsavel.GameModes
{
	public interface IGameModeHandler
	{
		void AddHandler(GameObject obj);

	}
}
