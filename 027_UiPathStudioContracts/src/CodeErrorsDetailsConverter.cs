/*
 * Reads JSON into the right error-details class by looking at its Type property, then lets the
 * serializer fill that instance; writing is left to the default serializer.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace UiPath.Studio.Contracts;

public sealed class CodeErrorsDetailsConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(GenericErrorDetails);
    }

    /// <summary>
    /// With CanWrite false, Json.NET never calls WriteJson and writes these objects with its normal
    /// logic.
    /// </summary>
    public override bool CanWrite => false;

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var jObject = JToken.Load(reader);

        // If the source data has no values, return whatever was passed in as the existing value
        if (!jObject.HasValues)
        {
            return existingValue;
        }

        var typeToken = jObject["Type"];

        if (typeToken == null)
        {
            throw new InvalidOperationException("invalid object");
        }

        // The Type value, written as an enum name, picks the concrete class; for example
        // {"Type":"CodeErrorsDetails","FilePath":"a.xaml"} yields a CodeErrorsDetails.
        var subtype = GenericErrorDetails.GetType(typeToken.ToObject<GenericErrorDetailsSubType>(serializer));

        var target = existingValue;
        // Reuses the caller's instance only when its runtime type is exactly the chosen one;
        // otherwise a fresh object comes from the contract's default creator.
        if (target == null || target.GetType() != subtype)
        {
            target = serializer.ContractResolver.ResolveContract(subtype).DefaultCreator();
        }

        using (var subReader = jObject.CreateReader())
        {
            // Populates from a reader over the buffered token, because the original reader has
            // already moved past the object.
            serializer.Populate(subReader, target);
        }

        return target;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotImplementedException();
}
