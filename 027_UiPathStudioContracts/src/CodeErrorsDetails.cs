using System;

using Newtonsoft.Json;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Contains the details of the compile error and reports the file path on which the compile error
/// occured.
/// </summary>
[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
[Serializable]
public sealed class CodeErrorsDetails : GenericErrorDetails, ICodeErrorsDetails
{
    public CodeErrorsDetails(string filePath, int line, int column, string documentationLink)
        : base(filePath)
    {
        Line = line;
        Column = column;
        DocumentationLink = documentationLink;
    }

    /// <summary>
    /// This constructor is needed for deserialization
    /// </summary>
    public CodeErrorsDetails() { }

    public int Line { get; set; }
    public int Column { get; set; }
}
