/*
 * Returned when the player has no record for an item: level and progress read as 0, and writes are
 * ignored.
 */
using Belsavel.Core;

namespace Belsavel.Game.Mastery
{
	class NullUserItemMastery : IUserItemMastery
	{
		public NullUserItemMastery ()
		{
		}

		// IUserItemMastery
		public int MasteryLevel {
			get {
				return 0;
			}
			set {}
		}

		public int MasteryProgress {
			get {
				return 0;
			}
			set {}
		}
	}
}
