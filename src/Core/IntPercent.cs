using System;

namespace Belsavel.Core
{
	/// <summary>
	/// A change by a whole percent: 20 is a fifth more, -20 a fifth less, and 0 (empty) no change.
	/// </summary>
	public class IntPercent
	{
		private readonly int _percent;

		public IntPercent() : this(0)
		{
		}

		public IntPercent(int percent)
		{
			_percent = percent;
		}

		public int RoundedValue
		{
			get { return _percent; }
		}

		public bool IsEmpty
		{
			get { return _percent == 0; }
		}

		/// <summary>
		/// What a value is multiplied by: 1.2 for 20.
		/// </summary>
		public float Multiplier
		{
			get { return 1f + _percent / 100f; }
		}

		public static IntPercent Max(IntPercent a, IntPercent b)
		{
			return a._percent >= b._percent ? a : b;
		}

		public static IntPercent Min(IntPercent a, IntPercent b)
		{
			return a._percent <= b._percent ? a : b;
		}
	}
}
