using System;
using System.Collections.Generic;
using System.Reflection;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// Reports each change the user makes to the server. The events of a frame go together at its
	/// end, in the order they were added; after a failure they wait a while and go again, still
	/// ahead of the newer ones.
	/// </summary>
	public class ChangeEventController : Singleton<ChangeEventController>, IAPIRequestObserver
	{
		private const float kRetryDelay = 5f;

		private readonly List<SerializedMessage> _pendingEvents = new List<SerializedMessage>();
		private float _retryTime;

		/// <summary>
		/// An event whose class names a wrapper goes inside a new wrapper.
		/// </summary>
		public void AddChangeEvent(IChangeEvent changeEvent)
		{
			var wrapper = changeEvent.GetType().GetCustomAttribute<ChangeEventWrapperAttribute>();
			if (wrapper != null)
			{
				var wrapped = Activator.CreateInstance(wrapper.wrapperType);
				wrapper.wrapperType.GetMethod("SetChangeEvent").Invoke(wrapped, new object[] { changeEvent });
				changeEvent = (IChangeEvent)wrapped;
			}
			_pendingEvents.Add(new SerializedMessage(changeEvent));
		}

		void Update()
		{
			if (_pendingEvents.Count == 0 || Time.time < _retryTime)
			{
				return;
			}
			var request = new ChangeEventsMessage();
			request.changeEvents.AddRange(_pendingEvents);
			_pendingEvents.Clear();
			StormAPI.Instance.PerformRequest(request, this);
		}

		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
		}

		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			Debug.LogWarning("Change events not sent: " + response.errorMessage);
			_pendingEvents.InsertRange(0, ((ChangeEventsMessage)request).changeEvents);
			_retryTime = Time.time + kRetryDelay;
		}
	}
}
