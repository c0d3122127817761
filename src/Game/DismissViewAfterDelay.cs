/*
 * Hides a view a fixed number of seconds after it starts showing. On Awake it subscribes to the
 * required ViewShowHideHelper on the same object. Each show begin starts a delay coroutine that
 * ends in DoHideView. Storing the object for recycling stops any pending delay.
 */
using System;
using System.Collections;
using Belsavel.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class DismissViewAfterDelay : UnityEngine.MonoBehaviour, IRecyclable, IViewShowBeginSubscriber, IViewEventSubscriber
	{
		private ViewShowHideHelper	_viewShowHideHelper;

		[UnityEngine.SerializeField]
		private float _dismissDelay			= 3.0f;

		void Awake()
		{
			_viewShowHideHelper         = this.GetRequiredComponent<ViewShowHideHelper>();
			_viewShowHideHelper.Subscribe(this);
		}

		void OnDestroy()
		{
			_viewShowHideHelper.Unsubscribe(this);
		}

		#region IRecyclable Implementation
		public void OnReuse ()
		{ 
		}

		public void OnStore ()
		{
			StopAllCoroutines();
		}
		#endregion

		#region IViewEventSubscriber Implementation
		public void OnViewShowBegin(UnityEngine.GameObject view)
		{
			// Each show begin starts its own coroutine, so two shows before a store leave two
			// pending hides.
			StartCoroutine(DismissAfterDelay(_dismissDelay));
		}
		#endregion

		private IEnumerator DismissAfterDelay(float delay)
		{
			yield return new UnityEngine.WaitForSeconds(delay);

			_viewShowHideHelper.DoHideView();
		}
	}
}
