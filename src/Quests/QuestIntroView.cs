/*
 * Fills a quest's intro dialog from its config and hands the close button's press to the
 * controller that the config names, so Configure must run before any close press.
 */
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Quests
{
	/// <summary>
	/// A quest's intro dialog: its title, the guide's picture and the intro text.
	/// </summary>
	public class QuestIntroView : MonoBehaviour, IConfigurable<QuestIntroViewConfig>
	{
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private Image _guideImage;
		[SerializeField]
		private FontController _descriptionLabel;

		/// <summary>
		/// Set only from the config in Configure; the view has no other link to its controller.
		/// </summary>
		private QuestIntroViewController _controller;

		public void Configure(QuestIntroViewConfig config)
		{
			_controller = config.controller;
			_titleLabel.text = config.title;
			_guideImage.AsyncLoadSprite(config.guideImage);
			_descriptionLabel.text = config.description;
		}

		public void OnClosePressed()
		{
			_controller.CloseDialog();
		}
	}
}
