using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest
{
	/// <summary>
	/// Reads the game's content files from the Data folder beside the program, the way the
	/// manifests and lookups load their assets, and holds the JSON settings the content uses:
	/// the engine's field rules of the maps (<see cref="UnitySerializationContractResolver"/>), enums by name.
	/// </summary>
	public static class ContentJson
	{
		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnitySerializationContractResolver(),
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
	}
}
