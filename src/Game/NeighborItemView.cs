/*
 * Draws one friend cell in the neighbor list: level, name, a visited marker, and a profile picture
 * downloaded by coroutine with a named thumbnail as fallback. The first Configure only stores the
 * config for Start to apply. A later Configure on a reused cell cancels running downloads and
 * redraws at once. A tap reports the cell's Index to the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class NeighborItemViewConfig {
		public NeighborViewController 	controller;
		public bool 					showLevel;
		public int 						level;
		public string 					name;
		public string 					imagePath;
		public bool 					visited;
	}

	public class NeighborItemView : MonoBehaviour, IConfigurable<NeighborItemViewConfig>, ICollectionViewElement {
		[SerializeField]
		Image _neighborImage;
		[SerializeField]
		GameObject _levelView;
		[SerializeField]
		FontController _levelText;
		[SerializeField]
		FontController _nameText;
		[SerializeField]
		GameObject _visitedView;

		NeighborViewController _controller;
		NeighborItemViewConfig _config;

		public int Index { get; set; }

		/// <summary>
		/// Config is applied in Start, and again by each later Configure of the reused cell.
		/// </summary>
		void Start () {
			if (_config != null) {
				_levelText.text = _config.level.ToString();
				_levelView.SetActive(_config.showLevel);
				_nameText.text = _config.name;
				_visitedView.SetActive(_config.visited);
				StartCoroutine(Singleton<Belsavel.Social.FacebookHelper>.Instance.DownloadProfileImage(_config.imagePath, _neighborImage, "guide_sam_thumb.png"));
			}
		}

		public void Configure (NeighborItemViewConfig config) {
			_controller = config.controller;
			// A cell configured for the first time leaves the drawing to Start.
			var reused = _config != null;
			_config = config;
			if (reused) {
				// A download for the earlier config must not overwrite this one's picture.
				StopAllCoroutines();
				Start();
			}
		}
		
		public void CleanUp () { }

		public void OnItemTapped () {
			_controller.CellTapped(Index);
		}
	}
}
