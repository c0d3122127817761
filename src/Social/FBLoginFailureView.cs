/*
 * Passes the close button on to the controller given to Configure, which must be called first.
 */
using UnityEngine;

namespace Belsavel.Social
{
	public class FBLoginFailureView : MonoBehaviour
	{
		private FBLoginFailureViewController _controller;

		public void Configure(FBLoginFailureViewController controller)
		{
			_controller = controller;
		}

		public void OnClosePressed()
		{
			_controller.CloseDialog();
		}
	}
}
