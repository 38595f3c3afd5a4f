/*
 * Contract that lists the test-related files of a project model that are excluded.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;

public interface IExcludedFilesFilterService
{
    IEnumerable<string> GetExcludedTestRelatedFiles(IWorkflowProjectModel projectModel);
}
