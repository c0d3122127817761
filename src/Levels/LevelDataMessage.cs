/*
 * Protobuf messages for the level schedule: one record per level, and a dictionary of those
 * records, each with a property that returns the object itself.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	/// <summary>
	/// One level of the schedule: the experience that reaches it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LevelDataMessage : ProtobufMessage, ILevelDataMessage
	{
		/// <summary>
		/// These member numbers are the wire keys, so renumbering them stops earlier saved or sent
		/// data from reading back correctly.
		/// </summary>
		[ProtoMember(1)]
		public int level;
		[ProtoMember(2)]
		public int experience;

		public LevelDataMessage LevelData { get { return this; } }
	}

	[Serializable]
	[ProtoContractTemplate]
	public class LevelDataDictionaryMessage : ProtobufDictionary<int, LevelDataMessage>, ILevelDataDictionaryMessage
	{
		public LevelDataDictionaryMessage LevelDataDictionary { get { return this; } }
	}
}
