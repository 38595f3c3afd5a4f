/*
 * Works out which generated coded-workflow files a project still lacks and turns each gap into a
 * CodeGenerationRequest for the project directory. GetRequests checks the disk for three generated
 * files at the paths the directory provider gives. Only at design time does it also read a
 * caller-supplied list of missing paths for the two connection files. ShouldGenerateCodedFiles is
 * a separate gate: it passes only when the project references a recent enough
 * UiPath.CodedWorkflows assembly.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared;

public static class CodeGenerationRequestFactory
{
    public static async Task<List<CodeGenerationRequest>> GetRequests(
        ICodedWorkflowDirectoryProviderService directoryProviderService,
        IWorkflowProject workflowProject,
        IFileSystem fileSystem,
        IEnumerable<string> missingFiles = null,
        bool isDesignTime = false)
    {
        // Requests are added in a fixed order: services, run-workflow extension, object
        // repository, connections factory, connections manager. An empty list means nothing is
        // missing.
        List<CodeGenerationRequest> requests = new();

        if (!fileSystem.File.Exists(directoryProviderService.GetCodedWorkflowServicesPath(workflowProject.ProjectDirectory)))
        {
            // The flag is passed as text, so design time yields "True" and any other call yields
            // "False".
            requests.Add(new CodeGenerationRequest()
            {
                Type = CodeGenerationType.CodedWorkflowsServicesFile,
                Options = new() { { "IsConnectionsFlagEnabled", isDesignTime.ToString() } },
                ProjectDirectory = workflowProject.ProjectDirectory
            });
        }

        if (!fileSystem.File.Exists(directoryProviderService.GetExtensionsRunWorkflowPath(workflowProject.ProjectDirectory)))
        {
            requests.Add(new CodeGenerationRequest()
            {
                Type = CodeGenerationType.ExtensionRunWorkflowFile,
                ProjectDirectory = workflowProject.ProjectDirectory
            });
        }

        if (!fileSystem.File.Exists(directoryProviderService.GetCodedWorkflowObjectsPath(workflowProject.ProjectDirectory)))
        {
            requests.Add(new CodeGenerationRequest()
            {
                Type = CodeGenerationType.ObjectRepositoryGeneratorType,
                ProjectDirectory = workflowProject.ProjectDirectory
            });
        }

        // Outside design time, or with no list, the connection files are not requested even if
        // they are absent. Their absence is judged from missingFiles rather than from disk, and
        // Contains needs the exact path string the provider returns.
        if (!isDesignTime || missingFiles == null)
        {
            return requests;
        }

        if (missingFiles.Contains(directoryProviderService.GetConnectionsFactoryPath(workflowProject.ProjectDirectory)))
        {
            requests.Add(new CodeGenerationRequest()
            {
                Type = CodeGenerationType.ConnectionsFactoryFile,
                ProjectDirectory = workflowProject.ProjectDirectory
            });
        }

        if (missingFiles.Contains(directoryProviderService.GetConnectionsManagerPath(workflowProject.ProjectDirectory)))
        {
            requests.Add(new CodeGenerationRequest()
            {
                Type = CodeGenerationType.ConnectionsManagerFile,
                ProjectDirectory = workflowProject.ProjectDirectory
            });
        }

        return requests;
    }

    public static bool ShouldGenerateCodedFiles(IWorkflowProject project, IFileSystem fileSystem)
    {
        // A null project or a null reference list leaves the path null, so the method returns
        // false. Only the file name is matched, so the folder and extension do not matter.
        var codedWorkflowAssemblyPath = project?.ReferencedAssemblies?.FirstOrDefault(a => fileSystem.Path.GetFileNameWithoutExtension(a) == "UiPath.CodedWorkflows");
        if (codedWorkflowAssemblyPath == null || project?.TargetFramework == UiPath.Shared.TargetFramework.Unknown)
        {
            return false;
        }

        var v = AssemblyName.GetAssemblyName(codedWorkflowAssemblyPath);
        return v.Version != null &&
            global::NuGet.Versioning.SemanticVersion.TryParse(CodedWorkflowVersioningConstants.MinimumRequirementPublishingCodedWorkflows.Version, out var minimumRequiredProjectVersion) &&
            minimumRequiredProjectVersion <= new global::NuGet.Versioning.SemanticVersion(v.Version.Major, v.Version.Minor, v.Version.Build);
    }
}
