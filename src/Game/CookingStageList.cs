using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The cooking stages of each food, by the food's item id.
	/// </summary>
	public class CookingStageList : GameContextModel<ProtobufDictionary<int, CookingStageMessage>, CookingStageList>
	{
		public CookingStageMessage LoadById(int itemId)
		{
			CookingStageMessage stages = null;
			if (Data != null)
			{
				Data.data.TryGetValue(itemId, out stages);
			}
			return stages;
		}
	}
}
