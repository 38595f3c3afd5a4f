/*
 * Mutable options holder; every property is a settable auto-property, with ExpressionLanguage
 * defaulting to "VB" and the others starting at null or false.
 */
using System.Collections.Generic;
using UiPath.ActivityCompiler.Preprocessing;

namespace UiPath.ActivityCompiler.Compiler
{
    public class XamlCompilerOptions
    {
        public string LibraryName { get; set; }
        public string OutputFolder { get; set; }
        public List<WorkflowDocument> XamlDocuments { get; set; }
        public IEnumerable<string> Dependencies { get; set; }
        public string ExpressionLanguage { get; set; } = "VB";
        public string AssemblyVersion { get; set; }
        public bool IncludeOriginalXaml { get; set; }
        public bool ResourceFilesExists { get; set; }
    }
}
