using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// One schedule of local notifications, from the app constants.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppNotificationScheduleMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// One schedule of reminder notifications, from the app constants.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppReminderNotificationScheduleMessage : ProtobufMessage
	{
	}
}
