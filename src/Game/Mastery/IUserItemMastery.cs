/*
 * Internal: a settable mastery level and mastery progress.
 */
namespace Belsavel.Game.Mastery
{
	internal interface IUserItemMastery
	{
		int MasteryLevel { get; set; }

		int MasteryProgress { get; set; }
	}
}
