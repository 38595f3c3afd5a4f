/*
 * Produces the generated code that lets coded workflows invoke the project's workflows, and places
 * it at the path the directory provider gives for the project. The project directory is first
 * registered with the database server, and only then are its workflows read back from it. Those
 * workflows and the code options go to one of two generators. The feature provider decides which:
 * the V2 generator, with an extra assembly-name flag, when one feature is available, and the V1
 * generator otherwise.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal class CodedWorkflowInvokeExtensionGenerator : BaseCodeGeneratorService, ICodedWorkflowInvokeExtensionGenerator
{
    private readonly ICodedWorkflowDatabaseServer _dbServer;
    private readonly ICodedWorkflowFeatureProvider _featureProvider;

    public CodedWorkflowInvokeExtensionGenerator(ICodedWorkflowDatabaseServer dbServer, ICodedWorkflowFileSystemService codedWorkflowFileSystemService, IFileSystem fileSystem, ICodedWorkflowFileService codedWorkflowFileService, ICodedWorkflowDirectoryProviderService directoryProviderService, ICodedWorkflowFeatureProvider featureProvider)
        : base(fileSystem, codedWorkflowFileSystemService, codedWorkflowFileService, directoryProviderService)
    {
        _dbServer = dbServer;
        _featureProvider = featureProvider;
    }

    public override string GetOutputPath(string projectDirectory)
    {
        return _directoryProviderService.GetExtensionsRunWorkflowPath(projectDirectory);
    }

    /// <summary>
    /// A null options object and a null TargetDirectory both end in the same ArgumentException, so
    /// the message does not say which of them was missing.
    /// </summary>
    protected override async Task<string> GenerateCodeAsyncInternal(GenerateCodeOptions codeOptions)
    {
        if (codeOptions == null || codeOptions.TargetDirectory == null)
        {
            throw new ArgumentException("The arguments are invalid");
        }

        // Registration is awaited before GetWorkflows runs, so the query sees the directory as
        // registered.
        await _dbServer.RegisterProjectDirectory(codeOptions.TargetDirectory);
        var workflows = _dbServer.GetWorkflows(codeOptions.TargetDirectory);

        // The assembly-name flag is read only on the V2 path because only the V2 generator takes
        // it.
        if (_featureProvider.IsLibraryAsServiceV2Available())
            {
            var isAsyncInvokeWithAssemblyNameAvailable =
                _featureProvider.IsAsyncInvokeWithAssemblyNameAvailable();

            return CodedWorkflowInvokeExtensionUtilsV2.GenerateCode(codeOptions, workflows, isAsyncInvokeWithAssemblyNameAvailable);
        }
        else
            {
            return CodedWorkflowInvokeExtensionUtilsV1.GenerateCode(codeOptions, workflows);
        }
    }
}
