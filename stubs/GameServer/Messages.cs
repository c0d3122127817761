// Part of the game server's stand-in: finds the game's message classes by key, decodes them, and prints their fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace GameServer {

	static class Messages {
		/// <summary>
		/// The game's message class whose name is the key.
		/// </summary>
		internal static Type TypeForKey(string key) {
			var type = typeof(ProtobufMessage).Assembly.GetTypes().SingleOrDefault(candidate => candidate.Name == key && typeof(ProtobufMessage).IsAssignableFrom(candidate));
			if (type == null) {
				throw new InvalidOperationException("no message class " + key);
			}
			return type;
		}

		internal static ProtobufMessage Decode(string key, byte[] data) {
			var message = (ProtobufMessage)Activator.CreateInstance(TypeForKey(key));
			message.Deserialize(data);
			return message;
		}

		/// <summary>
		/// The members that the message sends, by the names the content uses: a ProtoMember's Name
		/// or its field's, and a dictionary message's data.
		/// </summary>
		internal static IEnumerable<(string name, MemberInfo member)> Members(Type type) {
			foreach (var member in type.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				var protoMember = member.GetCustomAttribute<ProtoMemberAttribute>();
				if (protoMember != null) {
					yield return (protoMember.Name ?? member.Name, member);
				}
				else if (member.Name == "data" && member is FieldInfo && member.DeclaringType.IsGenericType && member.DeclaringType.GetGenericTypeDefinition() == typeof(ProtobufDictionary<,>)) {
					yield return ("data", member);
				}
			}
		}

		internal static Type MemberType(MemberInfo member) {
			return member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}

		internal static object GetValue(MemberInfo member, object target) {
			return member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
		}

		internal static void SetValue(MemberInfo member, object target, object value) {
			if (member is FieldInfo field) {
				field.SetValue(target, value);
			}
			else {
				((PropertyInfo)member).SetValue(target, value);
			}
		}

		/// <summary>
		/// Type { member=value, … }, with nested messages, lists and dictionaries written out and a
		/// serialized message decoded.
		/// </summary>
		internal static string Describe(object value) {
			switch (value) {
				case null:
					return "null";
				case string text:
					return "\"" + text + "\"";
				case byte[] bytes:
					return bytes.Length + " bytes";
				case SerializedMessage serialized:
					return Describe(Decode(serialized.key, serialized.data));
				case IDictionary dictionary:
					return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(key => Describe(key) + ": " + Describe(dictionary[key]))) + "}";
				case IEnumerable list:
					return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
				case ProtobufMessage message:
					return message.GetType().Name + " { " + string.Join(", ", Members(message.GetType()).Select(entry => entry.name + "=" + Describe(GetValue(entry.member, message)))) + " }";
				case IFormattable number:
					return number.ToString(null, CultureInfo.InvariantCulture);
				default:
					return value.ToString();
			}
		}
	}
}
