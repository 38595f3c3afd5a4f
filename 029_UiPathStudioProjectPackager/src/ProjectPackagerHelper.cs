/*
 * Builds code-generation requests for a project's coded workflows and passes them to the
 * preprocessor together with the referenced assemblies. Connection generation is requested only
 * when a user-operations service is supplied and the profile allows it. Any design-time build
 * assembly that is reported is added to the references first.
 */
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.ProjectPackager.Services;

namespace UiPath.Studio.ProjectPackager;

using System.Threading.Tasks;
using CodedWorkflow.Shared.Interfaces;
using Contracts;
using Contracts.Interfaces;
using Contracts.Profile;
using OnlineServices.Services;
using Project;
using ProjectPreprocessor;
using System.IO.Abstractions;

internal class ProjectPackagerHelper
{
    /// <summary>
    /// The protected constructor blocks direct construction; callers use the static method.
    /// </summary>
    protected ProjectPackagerHelper() { }

    public static async Task GenerateCodedWorkflowsServicesFile(
        IProjectPreprocessorService projectPreprocessorService,
        ILoadingFormService loadingFormService,
        IUserMessageService userMessageService,
        IWorkflowProject project,
        ICodedWorkflowDirectoryProviderService directoryProviderService,
        IEnumerable<string> referencedAssemblies,
        IUserOperationsService? userOperationsService,
        IPerformanceLog performanceLog,
        IProfile? profile,
        IEnumerable<string> missingFiles,
        IFileSystem fileSystem)
    {
        using var _ = performanceLog.TrackInterval(methodName: nameof(GenerateCodedWorkflowsServicesFile));
        // A missing profile counts as enabled. For example, no profile plus a non-null
        // userOperationsService gives allowConnections true.
        var generateConnections = profile?.GetFlag("EnableConnectionsForCodedWorkflows") ?? true;
        var allowConnections = userOperationsService is not null && generateConnections;
        var requests = await CodeGenerationRequestFactory.GetRequests(directoryProviderService, project, fileSystem, missingFiles, allowConnections);
        // Only the assembly path is used; the second tuple item is discarded.
        var (debugBridgePath, _) = directoryProviderService.GetDesignTimeBuildAssemblyInfo(project.ProjectDirectory);
        if (!string.IsNullOrEmpty(debugBridgePath))
        {
            // Concat yields a new sequence and leaves the caller's collection unchanged.
            referencedAssemblies = referencedAssemblies.Concat([debugBridgePath]);
        }
        // No execution template merges are requested; only the coded workflow requests are
        // processed.
        await projectPreprocessorService.RunAsync(executionTemplateMergeRequests: [], requests, project, referencedAssemblies, loadingFormService, userMessageService);
    }
}
