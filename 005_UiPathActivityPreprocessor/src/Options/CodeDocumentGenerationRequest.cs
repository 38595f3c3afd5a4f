/*
 * Carries the settings for generating one code document: generation type, output and project
 * paths, and extra string-keyed options.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Enums;

namespace UiPath.ActivityPreprocessor.Options
{
    public sealed class CodeDocumentGenerationRequest
    {
        public CodeGenerationType Type { get; set; }
        public string OutputPath { get; set; }
        public string ProjectDirectory { get; set; }
        public Dictionary<string, string> Options { get; set; }
    }
}
