using System.Collections.Generic;

namespace Belsavel.QuestActions
{
	/// <summary>
	/// The quest actions by command; the game registers its own at start.
	/// </summary>
	public class QuestActionRegistry
	{
		public static readonly QuestActionRegistry Instance = new QuestActionRegistry();

		private readonly Dictionary<string, IQuestAction> _actions = new Dictionary<string, IQuestAction>();

		public void Register(IQuestAction action)
		{
			IQuestAction registered;
			if (!_actions.TryGetValue(action.GetCommand(), out registered) || action.GetPriority() >= registered.GetPriority())
			{
				_actions[action.GetCommand()] = action;
			}
		}

		/// <summary>
		/// Performs the action that the command names, such as "highLightUpgradeGrocer:6010000";
		/// false when none does it.
		/// </summary>
		public bool Perform(string command)
		{
			var components = command.Split(':');
			IQuestAction action;
			return _actions.TryGetValue(components[0], out action) && action.Perform(components);
		}
	}
}
