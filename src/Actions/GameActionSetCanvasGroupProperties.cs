/*
 * Execute gives each non-null view a canvas group, adding one where it lacks it, then records that
 * group's alpha and interactable before applying the public fields. Undo writes the recorded
 * values back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belsavel.Actions
{
	/// <summary>
	/// Sets how visible and how touchable views are, through their canvas groups; undone, they are
	/// as they were.
	/// </summary>
	public class GameActionSetCanvasGroupProperties : IGameAction
	{
		public float alpha = 1f;
		public bool interactable = true;

		private readonly GameObject[] _views;
		private readonly List<(CanvasGroup group, float alpha, bool interactable)> _before = new List<(CanvasGroup, float, bool)>();

		public GameActionSetCanvasGroupProperties(GameObject[] views)
		{
			_views = views;
		}

		public void Execute()
		{
			foreach (var group in _views.Where(view => view != null).Select(view => view.GetComponent<CanvasGroup>() ?? view.AddComponent<CanvasGroup>()))
			{
				_before.Add((group, group.alpha, group.interactable));
				group.alpha = alpha;
				group.interactable = interactable;
			}
		}

		public void Stop()
		{
		}

		public void Undo()
		{
			// The bool test skips groups destroyed since Execute.
			foreach (var before in _before.Where(before => before.group))
			{
				before.group.alpha = before.alpha;
				before.group.interactable = before.interactable;
			}
			// Clearing makes a second Undo do nothing.
			_before.Clear();
		}
	}
}
