using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// A message that is a dictionary; its subclasses take their contract from this template.
	/// </summary>
	public class ProtobufDictionary<TKey, TValue> : ProtobufMessage
	{
		public Dictionary<TKey, TValue> data = new Dictionary<TKey, TValue>();
	}
}
