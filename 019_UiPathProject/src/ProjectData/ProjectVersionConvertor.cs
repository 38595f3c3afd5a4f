using System;
using Newtonsoft.Json;

namespace UiPath.Project.ProjectData
{
	/// <summary>
	/// Reads a project version written as a string ("1.0.0", "1.0.2-alpha.1", "1.0.6543.21") and
	/// writes it back in the same form.
	/// </summary>
	public sealed class ProjectVersionConvertor : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(ProjectVersion);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				return null;
			}

			var text = reader.Value?.ToString();
			return ProjectVersion.TryParse(text, out var version)
				? version
				: throw new JsonSerializationException($"'{text}' is not a valid project version.");
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(value?.ToString());
		}
	}
}
