/*
 * Declares the cache a compiler checks to limit rebuilds. It picks which workflows need compiling,
 * checks whether mapper and sources assemblies already exist in an output folder, and writes the
 * mapper cache file.
 */
using UiPath.Project;

namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface ICompilationCache
{
    IReadOnlyCollection<string> GetWorkflowsForCompilation(IWorkflowProject project, IEnumerable<string> workflows);

    bool MapperAssemblyExists(string projectName, string compileOutputDir, IEnumerable<string> neededMapperEntries);

    bool HasValidSourcesAssembly(string projectName, string compileOutputDir, IEnumerable<string> sourceFiles);

    void WriteMapperCacheFile(string projectName, string compileOutputDir, IEnumerable<string> mapperEntries);
}
