/*
 * Builds a type lookup service of type T from source files or file paths, plus assemblies.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IStandaloneSemanticModel<T> where T : ITypeLookupService
{
    T Build(IEnumerable<CodeSourceFile> files, IEnumerable<string> assemblies);

    T Build(string[] filePaths, string[]
        assemblies);
}
