namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// A message that is sent on its own, known to the server by its type.
	/// </summary>
	public abstract class SelfDescribingProtobufMessage : ProtobufMessage
	{
	}
}
