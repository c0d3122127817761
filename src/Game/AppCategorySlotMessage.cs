/*
 * Protobuf messages for the shop's category slots. Each slot holds a name, an icon and item ids in
 * display order, and the list message holds the slots in order. Both lists start empty, not null.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Market;
using ProtoBuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContract]
	public class AppCategorySlotMessage : ProtobufMessage, ICategorySlotMessage
	{
		[ProtoMember(1)]
		public string name;
		[ProtoMember(2)]
		public string icon;
		[ProtoMember(3)]
		public List<int> itemIds = new List<int>();

		public string Name { get { return name; } }
		public string Icon { get { return icon; } }
		public List<int> ItemIds { get { return itemIds; } }
	}

	[Serializable]
	[ProtoContract]
	public class AppCategorySlotListMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<AppCategorySlotMessage> slots = new List<AppCategorySlotMessage>();
	}
}
