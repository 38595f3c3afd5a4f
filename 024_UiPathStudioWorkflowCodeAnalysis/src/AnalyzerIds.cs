using System.Collections.Generic;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class AnalyzerIds
    {
        /// <summary>
        /// Compiler errors for a namespace (or type) that no referenced assembly holds: C# "type or
        /// namespace not found" and "not in the namespace", VB "Imports names nothing found".
        /// </summary>
        public static readonly IReadOnlySet<string> NamespaceErrorIds = new HashSet<string> { "CS0246", "CS0234", "BC40056" };
    }
}
