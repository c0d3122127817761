/*
 * Dialog view for mandatory notices. Configure fills the header, body and button labels and starts
 * sprite loads for the header, background and button images. It leaves a label or image untouched
 * when its message value is empty or its field is unassigned. ButtonPressed forwards to the
 * controller set by Configure.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.DisplayNotice;

namespace Belsavel.DisplayNotice.UI {

	/// <summary>
	/// Carries the controller and message from ShowView into Configure.
	/// </summary>
	public class MandatoryNoticeViewConfig {
		public MandatoryNoticeViewController controller;
		public MandatoryNoticeMessage message;
	}

	public class MandatoryNoticeView : MonoBehaviour, IConfigurable<MandatoryNoticeViewConfig> {
		[SerializeField] private FontController headerText;
		[SerializeField] private FontController bodyText;
		[SerializeField] private FontController buttonText;
		[SerializeField] private Image headerImage;
		[SerializeField] private Image backgroundImage;
		[SerializeField] private Image buttonImage;
		
		private MandatoryNoticeViewController _controller;
		
		public void Configure(MandatoryNoticeViewConfig config) {
			var message = config.message;
			_controller = config.controller;
			if (!string.IsNullOrEmpty(message.headerText) && headerText != null) {
				headerText.text = message.headerText;
			}
			
			// The message's text field, not a body field, fills the body label.
			if (!string.IsNullOrEmpty(message.text) && bodyText != null) {
				bodyText.text = message.text;
			}
			
			if (!string.IsNullOrEmpty(message.buttonText) && buttonText != null) {
				buttonText.text = message.buttonText;
			}
			
			// Images load by name through AsyncLoadSprite, unlike the URL loading in the
			// dynamic-item view.
			if (!string.IsNullOrEmpty(message.headerImage) && headerImage != null) {
				headerImage.AsyncLoadSprite(message.headerImage);
			}
			
			if (!string.IsNullOrEmpty(message.backgroundImage) && backgroundImage != null) {
				backgroundImage.AsyncLoadSprite(message.backgroundImage);
			}
			
			if (!string.IsNullOrEmpty(message.buttonImage) && buttonImage != null) {
				buttonImage.AsyncLoadSprite(message.buttonImage);
			}
		}

        /// <summary>
        /// Throws if called before Configure has set _controller.
        /// </summary>
        public void ButtonPressed() {
			_controller.PerformNoticeAction();
		}
    }
}
