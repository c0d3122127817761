using System;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Quests
{
	public class QuestDialogViewConfig
	{
		public string title;
		public string message;
		public string icon;
		/// <summary>
		/// The buy button shows only with a text.
		/// </summary>
		public string buyText;
		public Action onClose;
		public Action onBuy;
	}

	/// <summary>
	/// The dialog of a finished, expired or last-chance quest: a title, a text, the quest's icon, a
	/// close button and, for a last chance, a buy button.
	/// </summary>
	public class QuestDialogView : MonoBehaviour, IConfigurable<QuestDialogViewConfig>
	{
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private FontController _messageLabel;
		[SerializeField]
		private Image _iconImage;
		[SerializeField]
		private GameObject _buyButton;
		[SerializeField]
		private FontController _buyLabel;

		private QuestDialogViewConfig _config;

		public void Configure(QuestDialogViewConfig config)
		{
			_config = config;
			_titleLabel.text = config.title;
			_messageLabel.text = config.message;
			_iconImage.AsyncLoadSprite(config.icon);
			_buyButton.SetActive(config.buyText != null);
			_buyLabel.text = config.buyText;
		}

		public void OnClosePressed()
		{
			_config.onClose();
		}

		public void OnBuyPressed()
		{
			_config.onBuy();
		}
	}
}
