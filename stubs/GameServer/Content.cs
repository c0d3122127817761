// Part of the game server's stand-in: the game context from the content files, JSON keyed by the protobuf member names of the game's message classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Belsavel;
using Belsavel.Core.Protobuf;

namespace GameServer {

	/// <summary>
	/// GameContext.json names the message class of each game context key; &lt;key&gt;.json holds
	/// its data. A member that the data leaves out keeps its S8ServerDefaultValue, if it has one. A
	/// value of type object names its class under "$type".
	/// </summary>
	sealed class Content {
		const string kManifestName = "GameContext";

		readonly string _directory;

		internal Content(string directory) {
			_directory = directory;
		}

		internal List<SerializedMessage> GameContext() {
			var entries = new List<SerializedMessage>();
			foreach (var entry in Read(kManifestName).EnumerateObject()) {
				entries.Add(new SerializedMessage { key = entry.Name, data = Message(entry.Name).Serialize() });
			}
			return entries;
		}

		/// <summary>
		/// A fresh copy of the game context's message under the key.
		/// </summary>
		internal ProtobufMessage Message(string key) {
			return (ProtobufMessage)FromJson(Messages.TypeForKey(Read(kManifestName).GetProperty(key).GetString()), Read(key));
		}

		JsonElement Read(string name) {
			using (var document = JsonDocument.Parse(File.ReadAllText(Path.Combine(_directory, name + ".json")))) {
				return document.RootElement.Clone();
			}
		}

		static object FromJson(Type type, JsonElement json) {
			if (json.ValueKind == JsonValueKind.Null) {
				return null;
			}
			if (type == typeof(object)) {
				type = Messages.TypeForKey(json.GetProperty("$type").GetString());
			}
			if (type == typeof(string)) {
				return json.GetString();
			}
			if (type == typeof(bool)) {
				return json.GetBoolean();
			}
			if (type.IsEnum) {
				return Enum.Parse(type, json.GetString());
			}
			if (type.IsPrimitive) {
				return Convert.ChangeType(json.GetDecimal(), type);
			}
			if (type.IsArray) {
				var values = json.EnumerateArray().Select(item => FromJson(type.GetElementType(), item)).ToArray();
				var array = Array.CreateInstance(type.GetElementType(), values.Length);
				Array.Copy(values, array, values.Length);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in json.EnumerateArray()) {
					list.Add(FromJson(type.GetGenericArguments()[0], item));
				}
				return list;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				var dictionary = (IDictionary)Activator.CreateInstance(type);
				var keyType = type.GetGenericArguments()[0];
				foreach (var item in json.EnumerateObject()) {
					dictionary[Convert.ChangeType(item.Name, keyType)] = FromJson(type.GetGenericArguments()[1], item.Value);
				}
				return dictionary;
			}
			var message = Activator.CreateInstance(type, true);
			var members = Messages.Members(type).ToDictionary(entry => entry.name, entry => entry.member);
			foreach (var property in json.EnumerateObject()) {
				if (property.Name == "$type") {
					continue;
				}
				MemberInfo member;
				if (!members.TryGetValue(property.Name, out member)) {
					throw new InvalidOperationException(type.Name + " has no member " + property.Name);
				}
				Messages.SetValue(member, message, FromJson(Messages.MemberType(member), property.Value));
			}
			foreach (var entry in members.Where(entry => !json.TryGetProperty(entry.Key, out _))) {
				var serverDefault = entry.Value.GetCustomAttribute<S8ServerDefaultValueAttribute>();
				if (serverDefault != null) {
					Messages.SetValue(entry.Value, message, serverDefault.value);
				}
			}
			return message;
		}
	}
}
