/*
 * Lets schema generation describe Newtonsoft JSON LINQ values. JToken gets no constraint and so
 * accepts any value, JArray becomes an array, and JObject becomes an object that allows any
 * properties. Only these exact types match, so derived types such as JValue or JProperty are not
 * handled here.
 */
using System;
using Json.Schema;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;
using Json.Schema.Generation.Intents;
using Newtonsoft.Json.Linq;

namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

/// <summary>
/// Custom generator handling Newtonsoft.Json.Linq.JToken/JArray/JObject parsing
/// </summary>
internal class NewtonsoftJsonSchemaGenerator : ISchemaGenerator
{
    /// <summary>
    /// Exact type equality, not assignability.
    /// </summary>
    public bool Handles(Type type) =>
        type == typeof(JToken) ||
        type == typeof(JArray) ||
        type == typeof(JObject);

    public void AddConstraints(SchemaGenerationContextBase context)
    {
        if (context.Type == typeof(JToken))
        {
            // any type extends to JToken, so we don't need to do anything here
            return;
        }

        if (context.Type == typeof(JArray))
        {
            context.Intents.Add(new TypeIntent(SchemaValueType.Array));
            return;
        }

        if (context.Type == typeof(JObject))
        {
            context.Intents.Add(new TypeIntent(SchemaValueType.Object));
            // Extra properties are allowed because a JObject can hold any keys.
            context.Intents.Add(new AdditionalPropertiesIntent(SchemaGenerationContextBase.True));
            return;
        }
    }
}
