/*
 * Reads a project's JIT schema and appends a compiler command to it, returning a read-only list of
 * strings. Overwriting is off by default.
 */
using System.Collections.Generic;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

public interface IJitAssemblySchemaWriter
{
    JitAssemblySchema GetJitAssemblySchema(string projectDirectory);

    IReadOnlyList<string> AppendCommandToSchema(string projectDirectory, JitAssemblyCompilerCommand compilerCommand,
        bool overwrite = false);
}
