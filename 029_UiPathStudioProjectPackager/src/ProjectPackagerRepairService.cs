/*
 * Regenerates a project's generated service assemblies behind a cancellable loading form, then
 * copies them to the project root. It reports a percentage as each service is repaired. Generation
 * runs inside an end-to-end tracing activity. Cleanup simply delegates to the repair service.
 */
using System.Diagnostics;
using UiPath.Packaging.E2ETracing;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services;

namespace UiPath.Studio.ProjectPackager;

using Contracts;
using Project;
using Publish;
using Strings = Studio.ProjectPackager.LocalizationResources.strings;

public class ProjectPackagerRepairService : IProjectPackagerRepairService
{
    private readonly IGeneratedAssembliesRepairService _generatedAssembliesRepairService;
    private readonly ILoadingFormService _loadingFormService;

    public ProjectPackagerRepairService(ProjectPackProcessorServices services)
    {
        _generatedAssembliesRepairService = services.GeneratedAssembliesRepairService;
        _loadingFormService = services.LoadingFormService;
    }
    
    public Task GenerateCustomAssembliesAsync(IWorkflowProject projectModel, ProjectPublishSettings settings) => 
        E2ETracing.Tracer.TraceActivity(async (Activity activity) =>
        {
            // A null project makes the call a no-op rather than an error.
            if (projectModel is null)
            {
                return;
            }
            var noServicedRepaired = 0;
            // A missing repair service or a zero service count skips the loading form entirely, so
            // the division below never sees zero.
            var noAssemblyGenerationServices = _generatedAssembliesRepairService?.GetNumberOfServices(projectModel) ?? 0;
            if (noAssemblyGenerationServices > 0)
            {
                using var cts = new CancellationTokenSource();
                // A true result leads to the recoverable exception below. The work delegate
                // returns true only when its token was cancelled.
                if (await _loadingFormService.ShowLoadingForm(
                        Strings.Repairing_Services,
                        async (ProgressChangedDelegate onProgressChanged) =>
                        {
                            var generatedAssemblies =
                                await _generatedAssembliesRepairService.RepairAllAssemblies(projectModel,
                                    new Progress<string>(elm =>
                                    {
                                        // The counter is incremented before dividing, and integer
                                        // division truncates before the double cast. For example,
                                        // 1 of 3 services reports 100*1/3 = 33, and 3 of 3 reports
                                        // 100.
                                        onProgressChanged(
                                            (double)(100 * ++noServicedRepaired / noAssemblyGenerationServices),
                                            string.Format(Strings.Repairing_Service_Status, elm));
                                    }), cts.Token);
                            // Copying happens only after every assembly has been repaired.
                            _generatedAssembliesRepairService.CopyAssembliesToRoot(projectModel, generatedAssemblies);
                            return cts.IsCancellationRequested;
                        },
                        cts, true))
                {
                    throw new RecoverableException(Strings.RepairingFailed, Strings.ErrorMessageBox_Title);
                }
            }
        },
        method: nameof(GenerateCustomAssembliesAsync));

    public void Cleanup()
    {
        // Delegates straight to the repair service's own cleanup.
        _generatedAssembliesRepairService.Cleanup();
    }
}
