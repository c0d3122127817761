using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Shows and hides its view and tells the view's subscribers: show begin; then hide begin,
	/// the view goes inactive, dismiss.
	/// </summary>
	public class ViewShowHideHelper : MonoBehaviour
	{
		private readonly List<IViewEventSubscriber> _subscribers = new List<IViewEventSubscriber>();
		private bool _isShown;

		public void Subscribe(IViewEventSubscriber subscriber)
		{
			if (!_subscribers.Contains(subscriber))
			{
				_subscribers.Add(subscriber);
			}
		}

		public void Unsubscribe(IViewEventSubscriber subscriber)
		{
			_subscribers.Remove(subscriber);
		}

		public void DoShowView()
		{
			gameObject.SetActive(true);
			_isShown = true;
			Notify<IViewShowBeginSubscriber>(subscriber => subscriber.OnViewShowBegin(gameObject));
		}

		/// <summary>
		/// Does nothing while the view is not shown, so a second hide cannot dismiss it twice.
		/// </summary>
		public void DoHideView()
		{
			if (!_isShown)
			{
				return;
			}
			_isShown = false;
			Notify<IViewHideBeginSubscriber>(subscriber => subscriber.OnViewHideBegin(gameObject));
			gameObject.SetActive(false);
			Notify<IViewDismissSubscriber>(subscriber => subscriber.OnViewDismiss(gameObject));
		}

		private void Notify<T>(Action<T> notify)
		{
			foreach (var subscriber in _subscribers.ToArray())
			{
				if (subscriber is T)
				{
					notify((T)subscriber);
				}
			}
		}
	}
}
