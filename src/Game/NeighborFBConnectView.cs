/*
 * Shows the Facebook connect cell in the neighbor list. Configure stores the config, Start copies
 * the reward amount and its visibility onto the cell, and a tap hands control back to the
 * controller's FBConnectTapped.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class NeighborFBConnectViewConfig {
		public NeighborViewController controller;
		public int connectReward;
		public bool showReward;
	}

	public class NeighborFBConnectView : MonoBehaviour, IConfigurable<NeighborFBConnectViewConfig>, ICollectionViewElement {
		[SerializeField]
		FontController _rewardText;
		[SerializeField]
		GameObject _rewardView;

		NeighborViewController _controller;
		NeighborFBConnectViewConfig _config;

		public int Index { get; set; }

		void Start () {
			// Start only applies a config given before it runs; a later Configure stores the
			// config but does not redraw.
			if (_config != null) {
				_rewardText.text = _config.connectReward.ToString();
				_rewardView.SetActive(_config.showReward);
			}
		}

		public void Configure (NeighborFBConnectViewConfig config) {
			_controller = config.controller;
			_config = config;
		}

		public void CleanUp () { }

		public void OnItemTapped () {
			_controller.FBConnectTapped();
		}
	}
}
