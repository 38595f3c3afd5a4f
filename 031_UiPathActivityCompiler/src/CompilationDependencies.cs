using System.Collections.Generic;
using System.Reflection;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler;

/// <summary>
/// Class that holds full information needed for a compilation session.
/// </summary>
public record CompilationDependencies(
    CompilationOptions CompilationOptions,
    IEnumerable<KeyValuePair<string, Assembly>> FixedAssemblies,
    IEnumerable<IWorkflowDocument> MapperEntries,
    IEnumerable<IWorkflowDocument> WorkflowsToCompile,
    IReadOnlyCollection<WorkflowBindings> Bindings
);
