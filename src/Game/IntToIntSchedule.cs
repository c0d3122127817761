using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// A value that changes in steps: each key is where its value starts, such as a level.
	/// </summary>
	public class IntToIntSchedule
	{
		private readonly Dictionary<int, int> _steps;

		public IntToIntSchedule(Dictionary<int, int> steps)
		{
			_steps = steps ?? new Dictionary<int, int>();
		}

		/// <summary>
		/// The value of the highest key at or below the given one; 0 below every key. Example:
		/// {1:10, 5:20} gives 10 at 4 and 20 at 5.
		/// </summary>
		public int GetCurrentValue(int key)
		{
			int bestKey = int.MinValue;
			int value = 0;
			foreach (var step in _steps)
			{
				if (step.Key <= key && step.Key >= bestKey)
				{
					bestKey = step.Key;
					value = step.Value;
				}
			}
			return value;
		}
	}
}
