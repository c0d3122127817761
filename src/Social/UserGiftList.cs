using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Social
{
	/// <summary>
	/// The gifts friends have sent the user, from the game context.
	/// </summary>
	public class UserGiftList : GameContextModel<GiftListMessage, UserGiftList>
	{
		public UserGiftList()
		{
			propertyName = "UserGifts";
		}
	}
}
