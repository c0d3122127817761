using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The crafts of the game context, by craft id.
	/// </summary>
	public class BaseCraftList<TCraftMessage, TSelf> : GameContextModel<ProtobufDictionary<int, TCraftMessage>, TSelf>
		where TCraftMessage : ProtobufMessage
		where TSelf : BaseCraftList<TCraftMessage, TSelf>
	{
	}
}
