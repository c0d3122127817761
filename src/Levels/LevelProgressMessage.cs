using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	/// <summary>
	/// How far the user has come in a level.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LevelProgressMessage : ProtobufMessage, ILevelProgressMessage
	{
		public LevelProgressMessage LevelProgress { get { return this; } }
	}

	[Serializable]
	[ProtoContractTemplate]
	public class LevelProgressDictionaryMessage : ProtobufDictionary<int, LevelProgressMessage>, ILevelProgressDictionaryMessage
	{
		public LevelProgressDictionaryMessage LevelProgressDictionary { get { return this; } }
	}

	/// <summary>
	/// A level of the friends' leaderboard.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LevelsLeaderboardLevelMessage : ProtobufMessage, ILevelsLeaderboardLevelMessage
	{
		public LevelsLeaderboardLevelMessage LevelMessage { get { return this; } }
	}
}
