/*
 * Supplies the XAML workflows and C# sources to compile during publish. Initialize must run first:
 * it stores the project and the exclusions and drops any cached lists, so the next request scans
 * again. The scan temporarily rewrites the project's ExcludedFiles, asks the package manager for
 * source paths, splits them by extension and caches both lists. Workflows from InjectWorkflows are
 * appended to the XAML list until ResetInjectedWorkflows is called.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class PublishCompilationWorkflowProvider : IPublishCompilationWorkflowProvider
{
    private readonly IProjectPackageManager _projectPackager;
    private IWorkflowProject _project;
    private IEnumerable<string> _cSharpFiles, _xamlFiles;
    private IEnumerable<string> _injectedFiles;
    private IEnumerable<string> _excludedFromCompilation;
    private readonly IProfile _profile;

    public PublishCompilationWorkflowProvider(IProjectPackageManager packageManager, IProfile profile)
    {
        _projectPackager = packageManager;
        _profile = profile;
    }

    public void Initialize(IWorkflowProject project, IEnumerable<string> excludedFromCompilation)
    {
        _project = project;
        _excludedFromCompilation = excludedFromCompilation;
        // Both caches are cleared together so a new project never reuses the previous project's
        // file lists.
        _cSharpFiles = _xamlFiles = null;
    }

    public void ResetInjectedWorkflows() => _injectedFiles = null;

    public IEnumerable<string> GetWorkflows()
    {
        if (_xamlFiles is null)
            GetSourceFiles();

        return _xamlFiles.Concat(_injectedFiles ?? []);
    }

    public IEnumerable<string> GetCSharpSourceFiles()
    {
        // When coded workflows are disabled or the profile is a business one, this returns an
        // empty list without scanning the project.
        if (!_profile.GetFlag("EnableCodedWorkflows") || ProfileKeys.IsBusiness(_profile))
            return [];

        if (_cSharpFiles is null)
            GetSourceFiles();

        return _cSharpFiles;
    }

    public void InjectWorkflows(IEnumerable<string> workflows) => _injectedFiles = workflows;

    private void GetSourceFiles()
    {
        // The original reference is kept so the finally block can put it back, even if the scan
        // throws.
        var excludedFilesRevert = _project.ExcludedFiles;

        var excludedFiles = _project.ExcludedFiles?.ToList() ?? [];
        try
        {
            // Compile all selected xaml files including ones that are in Excluded files
            excludedFiles.Remove("**.xaml");
            // Process templates keep their .templates folder in compilation.
            if (_project.DesignOptions?.OutputType is DesignAPI.ProjectData.OutputType.ProcessTemplate)
                excludedFiles.Remove(".templates\\**");

            excludedFiles.AddRange(_project.GetIgnoredFiles());
            // Exclusion patterns with a C# extension are dropped, so they cannot hide C# sources
            // from compilation.
            excludedFiles = excludedFiles.Where(s => !s.HasCSharpExtension()).ToList();

            var excludedFromCompilation = _excludedFromCompilation.Where(s => !s.HasCSharpExtension()).ToList();

            // The package manager reads exclusions from the project itself, so the adjusted list
            // must be assigned before GetSourceFilePaths runs.
            _project.ExcludedFiles = excludedFiles.ToArray();
            var sourceFiles = _projectPackager.GetSourceFilePaths(_project, excludedFromCompilation);

            _xamlFiles = sourceFiles.Where(p => p.HasWorkflowExtension()).ToList();
            _cSharpFiles = sourceFiles.Where(p => p.HasCSharpExtension()).ToList();
        }
        finally
        {
            _project.ExcludedFiles = excludedFilesRevert;
        }
    }
}
