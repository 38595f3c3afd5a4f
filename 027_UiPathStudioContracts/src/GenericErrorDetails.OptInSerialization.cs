using System;
using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Contains the details of a generic error and reports the file path on which the compile error
/// occured.
/// </summary>
[JsonObject(MemberSerialization = MemberSerialization.OptIn), Serializable]
public partial class GenericErrorDetails : IGenericErrorDetails
{
    public GenericErrorDetails() { }

    public GenericErrorDetails(string filePath, string documentationLink = null)
    {
        FilePath = filePath;
        DocumentationLink = documentationLink;
    }

    public string FilePath { get; private set; }
    public string DocumentationLink { get; protected set; }
    public GenericErrorDetailsSubType Type => GetSubtype(GetType());

    /// <summary>
    /// This should be used to populate the constructors of your implementation of the IErrorDetails
    /// </summary>
    /// <param name="info">Serialize info</param>
    /// <returns>The existing stream of serialized information</returns>
    public static object[] Populate(SerializationInfo info) => new object[]
    {
        (string)info.GetValue(nameof(FilePath), typeof(string)),
    };

    public static Type GetType(GenericErrorDetailsSubType subType) =>
        subType switch
        {
            GenericErrorDetailsSubType.CodeError => typeof(CodeErrorsDetails),
            GenericErrorDetailsSubType.Generic => typeof(GenericErrorDetails),
            _ => throw new System.ComponentModel.InvalidEnumArgumentException("unknown subType")
        };
}
