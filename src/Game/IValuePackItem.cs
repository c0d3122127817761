/*
 * A value pack entry's name, amount and image.
 */
namespace Belsavel.Game
{
	public interface IValuePackItem
	{
		string Name { get; }

		int Amount { get; }

		string Image { get; }
	}	
}
