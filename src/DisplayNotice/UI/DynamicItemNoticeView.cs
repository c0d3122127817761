/*
 * Dialog view for dynamic-item notices. Configure copies the header, body and button text into the
 * labels and starts loading the side and background images from URLs. Any empty value or
 * unassigned field is skipped, so prefab defaults remain. ButtonPressed passes the press to the
 * controller, so Configure must run first.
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
	public class DynamicItemNoticeViewConfig {
		public DynamicItemNoticeViewController controller;
		public DynamicItemNoticeMessage message;
	}

	public class DynamicItemNoticeView : MonoBehaviour, IConfigurable<DynamicItemNoticeViewConfig> {
		[SerializeField] private FontController headerText;
		[SerializeField] private FontController bodyText;
		[SerializeField] private FontController buttonText;
		[SerializeField] private Image headerImage;
		[SerializeField] private Image backgroundImage;

		private DynamicItemNoticeViewController _controller;
		
		public void Configure(DynamicItemNoticeViewConfig config) {
			var message = config.message;
			_controller = config.controller;
			if (!string.IsNullOrEmpty(message.headerText) && headerText != null) {
				headerText.text = message.headerText;
			}
			
			if (!string.IsNullOrEmpty(message.bodyText) && bodyText != null) {
				bodyText.text = message.bodyText;
			}
			
			if (!string.IsNullOrEmpty(message.mainActionText) && buttonText != null) {
				buttonText.text = message.mainActionText;
			}
			
			// The side image URL loads into the field named headerImage.
			if (!string.IsNullOrEmpty(message.sideImageUrl) && headerImage != null) {
				headerImage.AsyncLoadSpriteFromURL(message.sideImageUrl);
			}
			
			if (!string.IsNullOrEmpty(message.backgroundImageUrl) && backgroundImage != null) {
				backgroundImage.AsyncLoadSpriteFromURL(message.backgroundImageUrl);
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
