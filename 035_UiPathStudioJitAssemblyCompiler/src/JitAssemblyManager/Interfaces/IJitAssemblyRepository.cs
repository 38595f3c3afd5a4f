/*
 * Repository of CustomTypesAssembly wrappers. It looks wrappers up by name, lists them all, reads
 * a project's schema and clears workflow states. It loads wrappers for a project directory singly,
 * in batches, or with a compiler command.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;

public interface IJitAssemblyRepository
{
    List<CustomTypesAssembly> GetJitAssemblies();
    ValueTask ClearPreviousWorkflowStates(string projectDirectory);

    JitAssemblySchema GetJitAssemblySchema(string projectDirectory);

    bool TryGetAssembly(string name, out CustomTypesAssembly customTypesAssembly);
    ValueTask<CustomTypesAssembly> LoadAssemblyAsync(string projectDirectory, CustomTypesAssembly customAssemblyWrapper);

    ValueTask<IEnumerable<CustomTypesAssembly>> LoadAssembliesAsync(string projectDirectory,
        IEnumerable<CustomTypesAssembly> customAssemblyWrappers);

    /// <summary>
    /// refactorXaml defaults to true, as in ICustomTypesGenerator, but replaceAssembly here
    /// defaults to false.
    /// </summary>
    ValueTask<CustomTypesAssembly> LoadAssemblyAsync(string projectDirectory, CustomTypesAssembly customAssemblyWrapper,
        JitAssemblyCompilerCommand compilerCommand, bool replaceAssembly = false, bool refactorXaml = true);
}
