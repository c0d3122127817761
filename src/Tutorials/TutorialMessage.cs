using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// A tutorial: its steps, played in order.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class TutorialMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<TutorialStepMessage> steps = new List<TutorialStepMessage>();
	}

	/// <summary>
	/// The actions of a step, started in order; each stays in force until the step ends.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class TutorialStepMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<TutorialActionMessage> actions = new List<TutorialActionMessage>();
	}

	[Serializable]
	[ProtoContractTemplate]
	public class TutorialDictionaryMessage : ProtobufDictionary<int, TutorialMessage>
	{
	}
}
