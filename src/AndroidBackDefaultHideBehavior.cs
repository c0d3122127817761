using Belsavel.UI;
using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// The back button hides this view.
	/// </summary>
	public class AndroidBackDefaultHideBehavior : MonoBehaviour
	{
		public void OnAndroidBackButtonPressed()
		{
			GetComponent<ViewShowHideHelper>().DoHideView();
		}
	}
}
