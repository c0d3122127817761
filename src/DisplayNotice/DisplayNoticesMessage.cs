/*
 * Protobuf message holding notices of mixed types, stored with dynamic typing and replaced whole
 * on merge.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.DisplayNotice {
	[ProtoContract]
	public class DisplayNoticesMessage : ProtobufMessage {
		[ProtoMember(1, DynamicType = true,OverwriteList = true)]
		public List<object> displayNotices;
	};


}
