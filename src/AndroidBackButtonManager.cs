using System;
using System.Collections.Generic;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// Takes the Android back button: the front-most open view with a back behaviour handles it;
	/// when no view does, the listeners of AndroidBackButtonPressedStack hear it.
	/// </summary>
	public class AndroidBackButtonManager : Singleton<AndroidBackButtonManager>
	{
		public event Action AndroidBackButtonPressedStack = delegate {};

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackButtonPressed();
			}
		}

		private void OnBackButtonPressed()
		{
			var views = new List<Transform>();
			foreach (Transform view in ViewManagerRegistry.MainViewManager.transform)
			{
				views.Insert(0, view);
			}
			foreach (var view in views)
			{
				if (!view.gameObject.activeSelf)
				{
					continue;
				}
				if (view.GetComponent<AndroidBackNoOpBehavior>() != null)
				{
					return;
				}
				var hideBehavior = view.GetComponent<AndroidBackDefaultHideBehavior>();
				if (hideBehavior != null)
				{
					hideBehavior.OnAndroidBackButtonPressed();
					return;
				}
			}
			AndroidBackButtonPressedStack();
		}
	}
}
