// Stand-in for the TypeReferences package: a class picked in the inspector, stored by its assembly-qualified name.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TypeReferences {

	/// <summary>
	/// A class, written in data as its assembly-qualified name ("Namespace.Class, Assembly").
	/// </summary>
	[JsonConverter(typeof(ClassTypeReferenceConverter))]
	public class ClassTypeReference {
		public ClassTypeReference(string typeName) {
			Type = Type.GetType(typeName, true);
		}

		public Type Type { get; private set; }
	}

	/// <summary>
	/// Lets the inspector offer only classes that derive from the base type; nothing at run time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ClassExtendsAttribute : Attribute {
		public ClassExtendsAttribute(Type baseType) {
		}
	}

	sealed class ClassTypeReferenceConverter : JsonConverter<ClassTypeReference> {
		public override ClassTypeReference Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
			return new ClassTypeReference(reader.GetString());
		}

		public override void Write(Utf8JsonWriter writer, ClassTypeReference value, JsonSerializerOptions options) {
			writer.WriteStringValue(value.Type.AssemblyQualifiedName);
		}
	}
}
