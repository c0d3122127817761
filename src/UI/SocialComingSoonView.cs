/*
 * Keeps the coming-soon dialog's controller from Configure and forwards a close press to its
 * CloseDialog.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.UI
{
	public class SocialComingSoonView : MonoBehaviour, IConfigurable<SocialComingSoonViewController>
	{
 		SocialComingSoonViewController _controller;

		public void Configure (SocialComingSoonViewController inputController) {
			_controller = inputController;
		}
		
		public void OnClosePressed () {
			_controller.CloseDialog();
		}
	}
}
