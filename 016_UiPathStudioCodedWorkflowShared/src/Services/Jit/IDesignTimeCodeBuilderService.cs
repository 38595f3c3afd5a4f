/*
 * Tracks, per project, the sources compiled at design time. After Initialize, it returns syntax
 * trees with an optional cache version, and it lets single sources be added, removed, marked dirty
 * or checked for inclusion.
 */
using System.Collections.Generic;
using UiPath.Studio.Plugin.Workflow.CodedWorkflows.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.Jit;

public interface IDesignTimeCodeBuilderService
{
    (IEnumerable<SourceSyntaxTree> syntaxTrees, int? cacheVersion) GetSyntaxTrees(string projectDirectory, string projectName);

    void Initialize(string projectDirectory, string projectName);

    bool IsIncludedInCompilation(string projectDirectory, string sourcePath);
    bool Remove(string projectDirectory, string sourcePath);
    bool Add(string projectDirectory, string sourcePath);
    bool MarkDirty(string projectDirectory, string sourcePath);
}
