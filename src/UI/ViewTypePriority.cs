/*
 * Maps view controller types to priority numbers. A type is resolved by checking the type itself,
 * then its interfaces, then each base class in turn, and int.MaxValue is returned when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Belsavel.DisplayNotice;

namespace Belsavel.UI {

	public static class ViewTypePriority
	{
		private static Dictionary<Type,int> _appPriorities;
		private static Dictionary<Type,int> _sharedPriorities;

		static ViewTypePriority()
		{
			_sharedPriorities = new Dictionary<Type, int>
			{
				{typeof(INoticeViewController), 0}
			};

			_appPriorities = new Dictionary<Type, int>
			{
				{typeof(Game.LevelUpViewController), 1},
				{typeof(Game.CookingViewController), 2},

				{typeof(Game.QuestCompleteViewController), 3},
				{typeof(Game.QuestIntroViewController), 4},

				{typeof(Game.FBLoginViewController), 5},
			};

			// Reflection merges every other non-public static Dictionary<Type,int> field into
			// _sharedPriorities, and those entries overwrite shared ones on the same key. Both
			// dictionaries must already be assigned above for this to work.
			var flags = BindingFlags.NonPublic | BindingFlags.Static;
			var fields = typeof(ViewTypePriority).GetFields(flags);
			foreach (var field in fields) {
				if (field.FieldType == typeof(Dictionary<Type, int>)) {
					var dict = field.GetValue(null) as Dictionary<Type, int>;
					if (dict != _sharedPriorities) {
						foreach (var pair in dict) {
							_sharedPriorities[pair.Key] = pair.Value;
						}
					}
				}
			}
		}


		public static int GetPriority(Type type) {
			while (type != null) {
				if (_sharedPriorities.ContainsKey(type)) {
					return _sharedPriorities[type];

				} else {
					// For example, a class with no entry of its own that implements
					// INoticeViewController gets priority 0.
					foreach (var i in type.GetInterfaces()) {
						if (_sharedPriorities.ContainsKey(i)) {
							return _sharedPriorities[i];
						}
					}
				}
				type = type.BaseType;
			}
			
			return int.MaxValue;
		}

	}
}
