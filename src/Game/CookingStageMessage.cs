/*
 * Keeps a food's four stage model names in a protobuf message, and an int-keyed dictionary message
 * of them. CookingStageList finds a food's entry by its item id.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The models that food shows on the appliance as it cooks, stage by stage.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CookingStageMessage : ProtobufMessage
	{
		/// <summary>
		/// Tags 1 to 4 are the wire field numbers. Renumbering one breaks reading data already
		/// serialized with the old numbers.
		/// </summary>
		[ProtoMember(1)]
		public string prefabNameStage1;
		[ProtoMember(2)]
		public string prefabNameStage2;
		[ProtoMember(3)]
		public string prefabNameStage3;
		[ProtoMember(4)]
		public string prefabNameStage4;

		public string PrefabNameStage1 { get { return prefabNameStage1; } }
		public string PrefabNameStage2 { get { return prefabNameStage2; } }
		public string PrefabNameStage3 { get { return prefabNameStage3; } }
		public string PrefabNameStage4 { get { return prefabNameStage4; } }
	}

	/// <summary>
	/// A named, non-generic type for the dictionary of stages keyed by int.
	/// </summary>
	[Serializable]
	[ProtoContractTemplate]
	public class CookingStageDictionaryMessage : ProtobufDictionary<int, CookingStageMessage>
	{
	}
}
