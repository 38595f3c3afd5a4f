/*
 * Two enums for object descriptions, a serialization format and an error, both defaulting to zero.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace UiPath.Service.Api.Service.Models
{
    public enum SerializationFormat
    {
        Default = 0,
        Json = 1,
    }

    public enum ObjectDescriptionError {
        None = 0,
        SerializationTimeout = 1,
    }
}
