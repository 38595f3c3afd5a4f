/*
 * Generates code for coded workflows. It builds a semantic model from the project's .cs files and
 * the assemblies loaded in the current domain, then asks the generator service repository for code
 * for each typed request. Both entry points share one routine, and an assembly-resolve handler
 * stays hooked while it runs.
 */
using UiPath.ActivityPreprocessor.Interfaces;
using UiPath.ActivityPreprocessor.Logging;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.WorkflowProcessor.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UiPath.ActivityPreprocessor
{
    public class CodeGenerator : ICodeGenerator
    {
        private readonly ICodeGeneratorServiceRepository _codeGeneratorServiceRepository;
        private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystemService;
        private readonly IStandaloneSemanticModel<StandaloneTypeLookupService> _standaloneSemanticModel;

        public CodeGenerator(ICodeGeneratorServiceRepository codeGeneratorServiceRepository,
            ICodedWorkflowFileSystemService codedWorkflowFileSystemService,
            IStandaloneSemanticModel<StandaloneTypeLookupService> standaloneSemanticModel)
        {
            _codeGeneratorServiceRepository = codeGeneratorServiceRepository;
            _codedWorkflowFileSystemService = codedWorkflowFileSystemService;
            _standaloneSemanticModel = standaloneSemanticModel;
        }

        public void Generate(LoggingScope scope, IEnumerable<CodeGenerationRequest> codeGenerationRequests,
            string projectName, string projectDirectory)
        {
            LoggingManager.ExecuteGenerateCodeStep(
                scope,
                innerScope =>
                {
                    // The async routine runs on the thread pool and the caller blocks until it
                    // finishes, so the synchronous logging step ends only after all generation is
                    // done.
                    Task.Run(async () =>
                        await GenerateCodedWorkflowsServicesFile(codeGenerationRequests, projectName, projectDirectory, innerScope)).GetAwaiter().GetResult();
                });
        }

        public async Task GenerateAsync(IEnumerable<CodeGenerationRequest> codeGenerationRequests,
            string projectName, string projectDirectory, bool? overrideGenerationCheck = null)
        {
            await GenerateCodedWorkflowsServicesFile(codeGenerationRequests, projectName, projectDirectory,overrideGenerationCheck:overrideGenerationCheck);
        }

        private async Task GenerateCodedWorkflowsServicesFile(IEnumerable<CodeGenerationRequest> requests,
            string projectName, string projectDirectory, LoggingScope scope = null, bool? overrideGenerationCheck = null)
        {
            // This is hooked before the assembly snapshot and model build, so any load request
            // made during generation can be answered from assemblies already in the domain.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            try
            {
            var assemblyProvider = new CodedWorkflowProjectAssemblyProvider(AppDomain.CurrentDomain.GetAssemblies());
            var files = _codedWorkflowFileSystemService.GetAllProjectFiles(projectDirectory, "*.cs").ToArray();

            // The semantic model is built once, from all project sources and the locations of the
            // snapshot assemblies, before any request is handled.
            _standaloneSemanticModel.Build(files, assemblyProvider.Assemblies.Select(x => x.Location).ToArray());

            foreach (var request in requests)
            {
                // A request with no Type is skipped silently.
                if (request.Type.HasValue)
                {
                    var connectionsOptions = new GenerateConnectionsOptions
                    {
                        IsConnectionsFlagEnabled = request.Type == CodeGenerationType.CodedWorkflowsServicesFile && request.Options?["IsConnectionsFlagEnabled"] == true.ToString()
                    };

                    await _codeGeneratorServiceRepository.GenerateCodeAsync(
                    request.Type.Value,
                    new GenerateCodeOptions(request.ProjectDirectory, projectName)
                    {
                        ProjectAssemblyProvider = assemblyProvider,
                        ConnectionsOptions = connectionsOptions,
                        OverrideGenerationCheck = overrideGenerationCheck ?? true,
                    });
                }
            }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }
        }
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var assemblyFullName = args.Name;
            var commaIndex = assemblyFullName.IndexOf(',');
            var shortName = commaIndex >= 0 ? assemblyFullName.Substring(0, commaIndex).Trim() : assemblyFullName;

            var assemblies = AppDomain.CurrentDomain.GetAssemblies();

            return assemblies.FirstOrDefault(s => s.GetName().FullName == assemblyFullName || s.GetName().Name == shortName);
        }
    }
}
