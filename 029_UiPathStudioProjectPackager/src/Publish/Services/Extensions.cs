/*
 * Builds the test package name by inserting a project's name into the localized TestPackageName
 * format string. One overload uses the workflow project's Name and the other the project model's
 * DisplayName, so the two can give different names for one project.
 */
using NuGet;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using IWorkflowProject = UiPath.Project.IWorkflowProject;
using PublishTarget = UiPath.Studio.Contracts.Publish.PublishTarget;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public static class Extensions
{
    public static string GetTestCasesProjectName(this IWorkflowProject workflowProject)
    {
        return string.Format(strings.TestPackageName, workflowProject.Name);
    }

    public static string GetTestCasesProjectName(this IWorkflowProjectModel workflowProjectModel)
    {
        return string.Format(strings.TestPackageName, workflowProjectModel.DisplayName);
    }
}
