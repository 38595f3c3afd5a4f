/*
 * Holds the same four settings as the document request in a separate type: output and project
 * paths, generation type and string options.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Enums;

namespace UiPath.ActivityPreprocessor.Options
{
    public sealed class CodeGenerationRequest
    {
        public string OutputPath { get; set; }
        public string ProjectDirectory { get; set; }
        public CodeGenerationType Type { get; set; }

        /// <summary>
        /// Nothing here creates this dictionary, so it stays null until a caller assigns one.
        /// </summary>
        public Dictionary<string, string> Options { get; set; }
    }
}
