/*
 * Reads and writes a name-to-WorkflowStateJitInfo dictionary as a JSON object. Writing emits the
 * entries ordered by their CreatedAt value, and reading hands off to the serializer with a copy of
 * the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.StudioWeb.StudioCommon.Serialization
{
    public class WorkflowStateJitInfoDictConverter : JsonConverter<Dictionary<string, WorkflowStateJitInfo>>
    {
        public override Dictionary<string, WorkflowStateJitInfo> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var preprocessedOptions = PreprocessOptions(options);
            return JsonSerializer.Deserialize<Dictionary<string, WorkflowStateJitInfo>>(ref reader, preprocessedOptions);

            JsonSerializerOptions PreprocessOptions(JsonSerializerOptions jsonSerializerOptions)
            {
                // Every instance of this converter is removed from the copy, because deserializing
                // the same dictionary type with it still registered would call Read again and
                // recurse without end.
                var updatedOptions = new JsonSerializerOptions(jsonSerializerOptions);
                if (updatedOptions.Converters?.Count == 0) return updatedOptions;
                var i = 0;
                while (i < updatedOptions.Converters.Count)
                {
                    var converter = updatedOptions.Converters[i];
                    if (converter is WorkflowStateJitInfoDictConverter)
                    {
                        updatedOptions.Converters.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }

                return updatedOptions;
            }
        }

        public override void Write(Utf8JsonWriter writer, Dictionary<string, WorkflowStateJitInfo> value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            // OrderBy is stable, so entries with equal CreatedAt keep their dictionary order;
            // values are written with the caller's unchanged options.
            foreach (var kvp in value.OrderBy(kvp => kvp.Value.CreatedAt))
            {
                writer.WritePropertyName(kvp.Key);
                JsonSerializer.Serialize(writer, kvp.Value, options);
            }
            writer.WriteEndObject();
        }
    }
}
