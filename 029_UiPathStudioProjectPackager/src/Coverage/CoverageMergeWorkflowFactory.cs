/*
 * Writes a helper coverage-merge workflow into a project's folder. The template is chosen by the
 * project's target framework and expression language, then formatted with the workflow name and
 * saved as a .xaml file whose full path is returned. A missing template or a failed write returns
 * an empty string instead of throwing, so callers must check for empty before using the path.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Shared;

namespace UiPath.Studio.ProjectPackager.Coverage;

public sealed class CoverageMergeWorkflowFactory : ICoverageMergeWorkflowFactory
{
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Serves as the stem of the saved file name and is also passed to string.Format as the
    /// template's {0} argument.
    /// </summary>
    private const string FileName = $"CoverageMergeHelperWorkflow";

    public CoverageMergeWorkflowFactory(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public string CreateCoverageMergeWorkflow(IWorkflowProject project)
    {
        var xamlSource = GetWorkflowContent(project, FileName);

        // A target framework the switch does not handle leaves the template empty and ends here,
        // and no file is written.
        if (xamlSource.IsNullOrWhiteSpace())
        {
            return string.Empty;
        }

        try
        {
            // File.WriteAllText replaces any existing file with this name in the project
            // directory.
            var projectWorkflowPath = _fileSystem.Path.Combine(project.ProjectDirectory, $"{FileName}.xaml");
            _fileSystem.File.WriteAllText(projectWorkflowPath, xamlSource);

            return projectWorkflowPath;
        }
        catch (Exception e)
        {
            // Write failures are traced and swallowed, and control falls through to the
            // empty-string return.
            e.Trace();
        }

        return string.Empty;
    }

    private static string GetWorkflowContent(IWorkflowProject project, string workflowName)
    {
        var workflowTemplate = string.Empty;

        switch (project.TargetFramework)
        {
            case TargetFramework.Legacy:
                workflowTemplate = project.ExpressionLanguage == ExpressionLanguage.CSharp ? CoverageMergeWorkflowTemplates.Legacy_CSharp_CoverageMergeWorkflow
                                                                                              : CoverageMergeWorkflowTemplates.Legacy_VisualBasic_CoverageMergeWorkflow;
                break;
            case TargetFramework.Windows:
                workflowTemplate = project.ExpressionLanguage == ExpressionLanguage.CSharp ? CoverageMergeWorkflowTemplates.Windows_CSharp_CoverageMergeWorkflow
                                                                                              : CoverageMergeWorkflowTemplates.Windows_VisualBasic_CoverageMergeWorkflow;
                break;
            case TargetFramework.Portable:
                workflowTemplate = project.ExpressionLanguage == ExpressionLanguage.CSharp ? CoverageMergeWorkflowTemplates.Portable_CSharp_CoverageMergeWorkflow
                                                                                              : CoverageMergeWorkflowTemplates.Portable_VisualBasic_CoverageMergeWorkflow;
                break;
        }

        // string.Format runs here, before the try block in the caller, so a FormatException
        // reaches the caller instead of being traced.
        return (!workflowTemplate.IsNullOrWhiteSpace()) ? string.Format(workflowTemplate, workflowName) : string.Empty;
    }
}
