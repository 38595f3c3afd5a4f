/*
 * Renames a project's namespace across files and rewrites assembly references in XAML files.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IReplaceNamespaceService
{
    /// <summary>
    /// Here the new name comes before the old one; ReplaceAssemblyReferences takes them the other
    /// way round.
    /// </summary>
    ReplaceNamespaceResult ReplaceNamespace(List<string> filesToReplace, List<string> filesToUpdate, string newProjectName, string oldProjectName);

    void ReplaceAssemblyReferences(List<string> xamlFiles, string oldProjectName, string newProjectName);
}
