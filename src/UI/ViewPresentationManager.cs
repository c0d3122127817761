using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Decides when each view shows. A view is pushed as the action that shows it; once shown, it
	/// counts as showing until its controller removes the action, which it does when the view is
	/// dismissed. Background views show one at a time while nothing else shows: first by their
	/// priority (ViewTypePriority), then in the order they came.
	/// </summary>
	public class ViewPresentationManager : Singleton<ViewPresentationManager>
	{
		private class Entry
		{
			public PresentViewAction action;
			public ViewPresentation type;
			public float showTime;
		}

		private readonly List<Entry> _waiting = new List<Entry>();
		private readonly List<Action> _showing = new List<Action>();

		public void Push(Action show, ViewPresentation type)
		{
			Push(show, type, 0f);
		}

		/// <summary>
		/// The view shows no sooner than the delay, in seconds, from now.
		/// </summary>
		public void Push(Action show, ViewPresentation type, float delay)
		{
			Push(new PresentViewAction(show, delay), type);
		}

		/// <summary>
		/// A view whose action no longer wants it when its turn comes is dropped.
		/// </summary>
		public void Push(PresentViewAction action, ViewPresentation type)
		{
			_waiting.Add(new Entry { action = action, type = type, showTime = Time.time + action.delay });
			ShowDueViews();
		}

		/// <summary>
		/// Drops the view, whether it waits or shows.
		/// </summary>
		public void Remove(Action show)
		{
			_waiting.RemoveAll(entry => entry.action.show == show);
			_showing.Remove(show);
		}

		public void Remove(PresentViewAction action)
		{
			Remove(action.show);
		}

		void Update()
		{
			ShowDueViews();
		}

		private void ShowDueViews()
		{
			Entry next;
			while ((next = NextDueView()) != null)
			{
				_waiting.Remove(next);
				if (next.action.ShouldShow())
				{
					_showing.Add(next.action.show);
					next.action.show();
				}
			}
		}

		private Entry NextDueView()
		{
			var due = _waiting.FindAll(entry => entry.showTime <= Time.time);
			return due.Find(entry => entry.type == ViewPresentation.Immediate)
				?? (_showing.Count == 0 ? due.Where(entry => entry.type == ViewPresentation.Background).OrderBy(Priority).FirstOrDefault() : null);
		}

		/// <summary>
		/// A Background view waits behind those of higher priority, by its controller's type.
		/// </summary>
		private static int Priority(Entry entry)
		{
			var controller = entry.action.show.Target;
			return controller == null ? int.MaxValue : ViewTypePriority.GetPriority(controller.GetType());
		}
	}
}
