/*
 * Holds the whole project's state as it passes through the pipeline. The file units are split by
 * their compile flags, alongside project-level code, attributes, resources and mapper source.
 */
using Microsoft.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class ProjectCompilationUnit
    {
        internal Dictionary<string, string> CodeItems { get; private set; } = new Dictionary<string, string>();

        public ProjectCompilationUnit(IEnumerable<IFileCompilationUnit> fileCompilationUnits)
        {
            // The flags are tested independently, so a unit marked both Compile and Mapper appears
            // in both lists, and a unit with neither appears in neither.
            CompilationUnits = fileCompilationUnits.Where(fcu => fcu.CompileAction.HasFlag(CompileActions.Compile)).ToList();
            MapperUnits = fileCompilationUnits.Where(fcu => fcu.CompileAction.HasFlag(CompileActions.Mapper)).ToList();
        }

        internal string? AssemblyAttributes { get; set; }
        internal IEnumerable<ResourceDescription> AssemblyResources { get; set; }
        internal string? FilePathToActivityMapper { get; set; }

        internal IReadOnlyList<IFileCompilationUnit> CompilationUnits { get; }
        internal IReadOnlyList<IFileCompilationUnit> MapperUnits { get; }
    }
}
