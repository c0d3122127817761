using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// What an appliance item adds: the kind of appliance it is.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ApplianceItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public ApplianceType applianceType;

		public ApplianceType ApplianceType
		{
			get { return applianceType; }
		}
	}
}
