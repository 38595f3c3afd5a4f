/*
 * Declares one method that takes an assembly's full path and returns a hash string.
 */
namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface IAssemblyXamlHashExtractor
{
    string GetXamlHashFromAssembly(string assemblyFullPath);
}
