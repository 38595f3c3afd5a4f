using System.Collections.Generic;

namespace UiPath.Studio.Contracts.CodeAnalysis
{
    public class ReferencesAnalyzeResult
    {
        /// <summary>
        /// Dlls from nuget packages that the coded workflow file uses.
        /// </summary>
        public IReadOnlyCollection<string> UsedAssembliesReferences { get; set; }

        /// <summary>
        /// Namespaces that were found but the dlls were not referenced in the project.
        /// </summary>
        public IReadOnlyCollection<string> UnavailableNamespaces { get; set; }
    }
}
