using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf.Meta;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// A message that protobuf-net turns into bytes and back, under its class name as its key.
	/// </summary>
	public class ProtobufMessage : ISerializableByteArray
	{
		private static readonly HashSet<Type> _preparedTypes = new HashSet<Type>();

		/// <summary>
		/// The template messages get their contracts before any message is serialized, since one may
		/// stand inside another.
		/// </summary>
		static ProtobufMessage()
		{
			foreach (var type in typeof(ProtobufMessage).Assembly.GetTypes())
			{
				if (type.IsDefined(typeof(ProtoContractTemplateAttribute), false))
				{
					Prepare(type);
				}
			}
		}

		public byte[] Serialize()
		{
			Prepare(GetType());
			using (var stream = new MemoryStream())
			{
				RuntimeTypeModel.Default.Serialize(stream, this);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Fills this message from the bytes that Serialize produced.
		/// </summary>
		public void Deserialize(byte[] message)
		{
			Prepare(GetType());
			using (var stream = new MemoryStream(message))
			{
				RuntimeTypeModel.Default.Deserialize(stream, this, GetType());
			}
		}

		public virtual string GetSerializationKey()
		{
			return GetType().Name;
		}

		/// <summary>
		/// A dictionary message that has no contract of its own takes its data as field 1.
		/// </summary>
		private static void Prepare(Type type)
		{
			lock (_preparedTypes)
			{
				if (!_preparedTypes.Add(type) || type.IsDefined(typeof(ProtoBuf.ProtoContractAttribute), false) || type.GetField("data") == null)
				{
					return;
				}
				var template = type.GetCustomAttribute<ProtoContractTemplateAttribute>();
				var member = RuntimeTypeModel.Default.Add(type, false).AddField(1, "data");
				member.DynamicType = template != null && template.dynamicType;
			}
		}
	}
}
