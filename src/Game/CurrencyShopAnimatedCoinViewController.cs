using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Flies bought coins or gems from the shop cell to the HUD: one more for each later pack,
	/// each leaving a part of the flight's duration after the one before it.
	/// </summary>
	public class CurrencyShopAnimatedCoinViewController
	{
		public static event Action OnAnimationComplete = delegate {};

		public readonly bool isFavor;
		public readonly float duration;
		public readonly Vector3 startPosition;
		public readonly Vector3 targetPosition;

		private readonly GameObject _parentObject;
		private readonly float _delayMultiplier;
		private readonly int _count;
		private int _landed;

		public CurrencyShopAnimatedCoinViewController(GameObject parentObject, bool isFavor, float duration, float delayMultiplier, Vector3 startPosition, Vector3 targetPosition, int index)
		{
			_parentObject = parentObject;
			this.isFavor = isFavor;
			this.duration = duration;
			_delayMultiplier = delayMultiplier;
			this.startPosition = startPosition;
			this.targetPosition = targetPosition;
			_count = index + 1;
		}

		public static void Present(CurrencyShopAnimatedCoinViewController controller)
		{
			for (int i = 0; i < controller._count; i++)
			{
				float delay = i * controller.duration * controller._delayMultiplier;
				PrefabLoader.InstantiateOnObject(controller._parentObject, "CurrencyShopAnimatedCoinView", (GameObject obj) => {
					var view = obj.GetComponent<CurrencyShopAnimatedCoinView>();
					view.Configure(controller);
					view.Play(delay);
				});
			}
		}

		/// <summary>
		/// Announces the end once the last coin has landed.
		/// </summary>
		public void OnCurrencyAnimationComplete()
		{
			_landed++;
			if (_landed == _count)
			{
				OnAnimationComplete();
			}
		}
	}
}
