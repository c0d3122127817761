/*
 * A byte-array serializable request that carries a settable RequestMessage.
 */
using Belsavel.Core;

namespace Belsavel.Core.API
{
    public interface IAPIRequest : ISerializableByteArray
    {
        RequestMessage RequestMessage { get; set; }
    }
}
