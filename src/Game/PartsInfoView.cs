/*
 * Shows one row of part and customer images per slot, filled from data its controller supplies,
 * and forwards the close button to that controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
	public class PartsInfoView : MonoBehaviour, IConfigurable<PartsInfoViewController> {

		#region Public Methods
		public void Configure(PartsInfoViewController controller) {
			_controller = controller;
			
			var viewImages = _controller.GetPartImageViews();
			
			var viewCount = 0;
			// Slots are filled in the dictionary's enumeration order, with each key going to the
			// part image and each value to the customer image, and pairs beyond the slot count are
			// dropped. For example, with 3 slots and 2 pairs, slots 0 and 1 show and slot 2 is
			// hidden by the loop below.
			foreach (var imagePair in viewImages) {
				if (_infoViews.Count > viewCount) {
					_infoViews[viewCount].SetActive(true);
					
					_partImages[viewCount].AsyncLoadSprite(imagePair.Key);
					_customerImages[viewCount].AsyncLoadSprite(imagePair.Value);
					
					viewCount++;
				} else {
					break;
				}
			}
			
			for (; viewCount < _infoViews.Count; viewCount++) {
				_infoViews[viewCount].SetActive(false);
			}
		}
		#endregion

		#region IButtonDelegate
		public void OnClosePressed() {
			_controller.CloseDialog();
		}
		#endregion
		
		#region Private Fields
		private PartsInfoViewController _controller;

		[SerializeField] List<GameObject> _infoViews;
		[SerializeField] List<Image> _partImages;
		[SerializeField] List<Image> _customerImages;

		#endregion

	}
}
