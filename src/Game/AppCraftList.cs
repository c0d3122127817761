/*
 * Closes BaseCraftList over AppCraftMessage and itself, adding nothing else.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Crafting;

namespace Belsavel.Game
{
    public class AppCraftList : BaseCraftList<AppCraftMessage, AppCraftList>
    {
        public AppCraftList() {}
    }
}
