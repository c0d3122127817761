using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The recipes that the user has learned by discovery.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class DiscoveredRecipesMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<int> craftIds = new List<int>();
	}
}
