/*
 * Pairs a code string with an Assembly; both properties are freely settable.
 */
using System.Reflection;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator
{
    internal sealed class CompilationResult
    {
        public string Code { get; set; }

        public Assembly Assembly { get; set; }
    }
}
