using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Quests
{
	public class QuestDebugViewConfig
	{
		public int questId;
	}

	/// <summary>
	/// Tells, on a quest's dialog, which quest of the content it shows.
	/// </summary>
	public class QuestDebugView : MonoBehaviour, IConfigurable<QuestDebugViewConfig>
	{
		public int QuestId { get; private set; }

		public static QuestDebugView GetOrAddDebugView(GameObject view)
		{
			return view.GetOrAddComponent<QuestDebugView>();
		}

		public void Configure(QuestDebugViewConfig config)
		{
			QuestId = config.questId;
		}
	}
}
