/*
 * Lists assembly strings for a given project directory.
 */
using System.Collections.Generic;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IJitAssemblyShellService
{
    IEnumerable<string> GetAssemblies(string projectDirectory);
}
