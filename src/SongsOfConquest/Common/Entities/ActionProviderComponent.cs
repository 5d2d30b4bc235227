/*
 * Holds a map entity's action providers. They are read from JSON, where each entry's "Type" value
 * picks the class to create and the other values fill it in.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SongsOfConquest.Common.GameActions;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The actions a map entity offers to visiting wielders.
	/// </summary>
	[Serializable]
	public class ActionProviderComponent : AbstractMapEntityComponentBlueprint
	{
		[JsonProperty(ItemConverterType = typeof(ActionProviderConverter))]
		public List<IActionProvider> ActionProviders = new List<IActionProvider>();

		/// <summary>
		/// Reads a provider as the class its "Type" names, filled from the other values.
		/// </summary>
		private class ActionProviderConverter : JsonConverter
		{
			public override bool CanWrite => false;

			public override bool CanConvert(Type objectType) => typeof(IActionProvider).IsAssignableFrom(objectType);

			/// <summary>
			/// A JSON null entry, or a Type that FindType cannot resolve, gives a null element in
			/// the list rather than an error.
			/// </summary>
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				if (reader.TokenType == JsonToken.Null)
				{
					return null;
				}

				JObject entry = JObject.Load(reader);
				string typeName = entry.Value<string>("Type");
				Type type = ContentJson.FindType<IActionProvider>(typeName);

				if (type == null)
				{
					return null;
				}

				// Type is removed before Populate so it is not applied to a member of the same
				// name. Activator.CreateInstance requires the class to have a parameterless
				// constructor.
				entry.Remove("Type");
				object provider = Activator.CreateInstance(type);
				serializer.Populate(entry.CreateReader(), provider);
				return provider;
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
