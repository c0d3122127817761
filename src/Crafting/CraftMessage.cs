using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Crafting
{
	/// <summary>
	/// A recipe: the parts it takes, what it makes, how long it takes and the gems to finish it
	/// at once.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CraftMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int craftId;
		[ProtoMember(2)]
		public List<CraftItemMessage> parts = new List<CraftItemMessage>();
		[ProtoMember(3)]
		public CraftItemMessage product;
		[ProtoMember(4)]
		public int maturity;
		[ProtoMember(5)]
		public int fertilizeCost;
		[ProtoMember(6)]
		public int minLevel;
	}

	/// <summary>
	/// An item of a recipe, and how many of it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CraftItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int itemId;
		[ProtoMember(2)]
		public int quantity;
		/// <summary>
		/// The experience that making it gives.
		/// </summary>
		[ProtoMember(3)]
		public int xp;
	}
}
