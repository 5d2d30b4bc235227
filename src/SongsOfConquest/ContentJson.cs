using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace SongsOfConquest
{
	/// <summary>
	/// Reads the game's content files from the Data folder beside the program, the way the
	/// manifests and lookups load their assets, and holds the JSON settings the content uses:
	/// public fields and read-write properties only, enums by name, Unity objects left out.
	/// </summary>
	public static class ContentJson
	{
		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new ContentContractResolver(),
			Converters = { new StringEnumConverter() },
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			NullValueHandling = NullValueHandling.Include,
		};

		/// <summary>
		/// A serializer with these settings, for reading parts of a JSON document.
		/// </summary>
		public static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

		public static string DataFolder => Path.Combine(AppContext.BaseDirectory, "Data");

		public static T Load<T>(string fileName) where T : new()
		{
			string path = Path.Combine(DataFolder, fileName);

			if (!File.Exists(path))
			{
				return new T();
			}

			return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings) ?? new T();
		}

		/// <summary>
		/// The class named in a content entry: the non-abstract TBase of this assembly with that
		/// name, or null when there is none.
		/// </summary>
		public static Type FindType<TBase>(string name) => TypesOf<TBase>.All.FirstOrDefault(x => x.Name == name);

		public static T Clone<T>(T value)
		{
			if (value == null)
			{
				return default;
			}

			return (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(value, Settings), value.GetType(), Settings);
		}

		private static class TypesOf<TBase>
		{
			public static readonly Type[] All = typeof(ContentJson).Assembly.GetTypes().Where(x => !x.IsAbstract && typeof(TBase).IsAssignableFrom(x)).ToArray();
		}

		private class ContentContractResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var members = new List<MemberInfo>();

				foreach (FieldInfo field in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!IsUnityObject(field.FieldType))
					{
						members.Add(field);
					}
				}

				foreach (PropertyInfo property in objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (property.GetIndexParameters().Length == 0
					    && property.GetGetMethod() != null
					    && property.GetSetMethod() != null
					    && !IsUnityObject(property.PropertyType)
					    && !typeof(Delegate).IsAssignableFrom(property.PropertyType))
					{
						members.Add(property);
					}
				}

				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = true;
				property.Writable = true;
				return property;
			}

			private static bool IsUnityObject(Type type)
			{
				if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				{
					return true;
				}

				Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments().FirstOrDefault() : null;
				return element != null && typeof(UnityEngine.Object).IsAssignableFrom(element);
			}
		}
	}
}
