/*
 * Builds a project's workflow and C# file lists from the package manager's source file paths. The
 * lists are computed lazily on first request and cached until Initialize or ResetCache clears
 * them. Injected workflows are stored apart from that cache and appended to every workflow result.
 * While fetching, the project's excluded patterns are swapped for an adjusted copy, then restored.
 * Initialize must come first; until then C# results are empty and workflow results hold only
 * injected paths.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UiPath.Studio.Contracts.Utils;
using UiPath.Project;

namespace UiPath.WorkflowCompiler.Bindings.Common;

/// <summary>
/// Provides files to be used during publish process
/// </summary>
public sealed class PublishCompilationWorkflowProvider : IProjectFilesProvider
{
    private readonly IProjectPackageManager _packageManager;
    private IWorkflowProject _project;
    private IEnumerable<string> _cSharpFiles;
    private IEnumerable<string> _xamlFiles;
    /// <summary>
    /// Kept outside the cache, so ResetCache leaves injected workflows in place while
    /// ResetInjectedWorkflows clears them.
    /// </summary>
    private IEnumerable<string> _injectedFiles;
    private IEnumerable<string> _excludedFromCompilation;

    public PublishCompilationWorkflowProvider(IProjectPackageManager _packageManager)
    {
        this._packageManager = _packageManager;
    }

    public void Initialize(IWorkflowProject project, IEnumerable<string> excludedFromCompilation)
    {
        _project = project;
        _excludedFromCompilation = excludedFromCompilation;
        (_cSharpFiles, _xamlFiles) = (null, null);
    }

    public void InjectWorkflows(IEnumerable<string> workflows)
    {
        _injectedFiles = workflows;
    }

    public void ResetInjectedWorkflows()
    {
        _injectedFiles = null;
    }

    public void ResetCache()
    {
        (_cSharpFiles, _xamlFiles) = (null, null);
    }

    public IReadOnlyCollection<string> GetWorkflows()
    {
        if (_xamlFiles is null)
            GetSourceFiles();

        // With a project, the result is the cached workflows followed by the injected ones.
        // Without a project, the cache stays null, so the result is the injected list alone, or
        // empty when none is set.
        return _xamlFiles?
                   .Concat(_injectedFiles ?? [])
                   .ToArray()
               ?? _injectedFiles?.ToArray()
               ?? [];
    }

    public IReadOnlyCollection<string> GetCSharpSourceFiles()
    {
        if (_cSharpFiles is null)
            GetSourceFiles();

        return _cSharpFiles?.ToArray() ?? [];
    }

    private void GetSourceFiles()
    {
        if (_project is null)
            return;

        // The original value is kept so that the finally block can put it back.
        var initialExcluded = _project.ExcludedFiles;

        var ignoredPatterns = (initialExcluded ?? [])
            .ToList();

        try
        {
            // source files can not include xaml files, because we do interpretation on them instead
            ignoredPatterns.Remove($"**{FilePathExtensions.WorkflowExtension}");

            // For library output, dropping the templates pattern lets files under that folder be
            // listed.
            if (_project.DesignOptions?.OutputType is Project.ProjectData.OutputType.Library)
                ignoredPatterns.Remove($"{".templates"}{Path.DirectorySeparatorChar}**");

            ignoredPatterns.AddRange(GetIgnoredFiles(_project));

            // C# patterns are removed from the project exclusions, and C# paths from the
            // compilation exclusions, so C# files are still returned.
            ignoredPatterns = ignoredPatterns.Where(s => !s.HasCSharpExtension()).ToList();
            var ignoredCSharpFromFilepaths = _excludedFromCompilation?.Where(s => !s.HasCSharpExtension());

            // The package manager reads the modified exclusions from the project. The finally
            // block restores them even if this call throws.
            _project.ExcludedFiles = ignoredPatterns.ToArray();
            var filePaths = _packageManager.GetSourceFilePaths(_project, ignoredCSharpFromFilepaths);

            _xamlFiles = filePaths
                .Where(p => p.HasWorkflowExtension())
                .ToList();

            _cSharpFiles = filePaths
                .Where(p => p.HasCSharpExtension())
                .ToList();
        }
        finally
        {
            _project.ExcludedFiles = initialExcluded;
        }
    }

    /// <summary>
    /// Returns an empty sequence when design or process options are missing.
    /// </summary>
    public static IEnumerable<string> GetIgnoredFiles(IWorkflowProject project)
    {
        var ignoredFiles = project.DesignOptions?.ProcessOptions?.IgnoredFiles;
        return ignoredFiles ?? [];
    }
}
