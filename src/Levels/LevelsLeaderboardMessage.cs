using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	/// <summary>
	/// A Facebook friend who plays, at their level.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LevelsLeaderboardFriendMessage : ProtobufMessage, ILevelsLeaderboardFriendMessage
	{
		[ProtoMember(1)]
		public string fbuid;
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public string name;

		public LevelsLeaderboardFriendMessage FriendMessage { get { return this; } }
	}

	/// <summary>
	/// The user's Facebook friends who play the game, from the server.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LevelsLeaderboardMessage : ProtobufMessage, ILevelsLeaderboardMessage
	{
		[ProtoMember(1)]
		public List<LevelsLeaderboardFriendMessage> friends = new List<LevelsLeaderboardFriendMessage>();

		public LevelsLeaderboardMessage LeaderboardMessage { get { return this; } }
	}
}
