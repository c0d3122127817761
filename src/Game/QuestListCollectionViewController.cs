using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Quests;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// A row of the quest list: the quest's icon and title, and a badge while it is new; a tap
	/// selects it.
	/// </summary>
	public class QuestListItemView : MonoBehaviour, IConfigurable<QuestListItemViewConfig>
	{
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private Image _iconImage;
		[SerializeField]
		private GameObject _newBadge;

		private QuestListItemViewConfig _config;

		public void Configure(QuestListItemViewConfig config)
		{
			_config = config;
			_titleLabel.text = config.quest.GetData().title;
			_iconImage.AsyncLoadSprite(config.questIconFilename);
			_newBadge.SetActive(config.newBadgeVisible);
		}

		public void OnTapped()
		{
			_config.controller.OnQuestSelected(_config.quest);
		}
	}

	/// <summary>
	/// Fills the quest dialog's list with a row for each quest.
	/// </summary>
	public class QuestListCollectionViewController
	{
		private const string kRowPrefab = "QuestListItem";

		private readonly QuestViewController _questViewController;
		private readonly Transform _container;

		public QuestListCollectionViewController(QuestViewController questViewController, Transform container)
		{
			_questViewController = questViewController;
			_container = container;
		}

		public void ReloadData(List<IQuest> quests)
		{
			foreach (var quest in quests)
			{
				var row = Object.Instantiate(Resources.Load<GameObject>(kRowPrefab), _container);
				row.name = kRowPrefab + " " + quest.Id;
				row.GetComponent<QuestListItemView>().Configure(new QuestListItemViewConfig {
					controller = this,
					quest = quest,
					newBadgeVisible = quest.IsNew,
					questIconFilename = quest.GetData().icon
				});
			}
		}

		public void OnQuestSelected(IQuest quest)
		{
			_questViewController.OnQuestSelected(quest);
		}
	}
}
