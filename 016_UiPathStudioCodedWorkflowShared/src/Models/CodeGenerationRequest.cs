using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Enums;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public sealed class CodeGenerationRequest
{
    /// <summary>
    /// Output path relative to project path.
    /// </summary>
    public string OutputPath { get; set; }
    /// <summary>
    /// Path to the project.json
    /// </summary>
    public string ProjectDirectory { get; set; }
    /// <summary>
    /// Any of the predefined supported types.
    /// Otherwise, choose any other value for an extended support.
    /// </summary>
    public CodeGenerationType? Type { get; set; }
    /// <summary>
    /// Extra options, either constants or dynamic cases, depending on the generation type.
    /// </summary>
    public Dictionary<string, string> Options { get; set; }
}
