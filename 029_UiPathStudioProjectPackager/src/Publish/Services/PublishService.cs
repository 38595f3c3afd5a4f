/*
 * Builds, compiles, packs and publishes a workflow project. The instance is configured through the
 * With… builder methods, which fill mutable fields (validator, settings service, compiler,
 * processor, publisher, output type), and the same object is then returned as both the publisher
 * and the packager helper. BuildAndPublishAsyncInternal runs the whole pipeline itself: validate,
 * resolve and confirm settings, optionally prune dependencies, generate assemblies, set up the
 * processor, compile, then create and publish the package. The PublishAsync overload that takes a
 * build delegate leaves packing to the caller and only signs, publishes, bumps the project version
 * and reports. PerformPrePackOperationsAsync and PerformPostPackOperations bracket an external
 * pack step: the first sets up and compiles, and the second releases processor, repair-service and
 * database-session state. Analytics are sent fire-and-forget once the work finishes.
 */
using Nito.Disposables;
using NuGet.Frameworks;
using NuGet.Packaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UiPath.Packaging.E2ETracing;
using UiPath.Platform.NetCore.JobAttachments.Contracts;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Signing.Contracts;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.Studio.Analytics;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Analytics.Helpers;
using UiPath.Studio.Analytics.Operations;
using UiPath.Studio.App.Dispose;
using UiPath.Studio.App.Project;
using UiPath.Studio.App.Publish;
using UiPath.Studio.App.Publish.Services.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Contracts.Publish.Interfaces;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.ProjectPackager.Analytics;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.Workflow.Shared.Analytics;
using UiPath.Studio.Workflow.Shared.ProjectCleanup;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.WorkflowCompiler.Bindings.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed partial class PublishService : IBuildablePublishService, IPublishService, IPackagerHelperService
{
    /// <summary>
    /// Outcome of one publish attempt. Callers treat a null Exception as success, and ErrorMessage
    /// holds the localized text shown in the error dialog.
    /// </summary>
    public sealed class InnerPublishResult {
      public UiPath.Studio.App.Publish.PublishResult PublishResult {
        get;
        set;
      }

      public System.Exception Exception {
        get;
        set;
      }

      public string ErrorMessage {
        get;
        set;
      }
    }

    /// <summary>
    /// Written next to the project file when per-workflow bindings are generated. Its path is added
    /// to the list handed to Cleanup once compilation returns.
    /// </summary>
    private const string _bindingsPerWorkflowFileName = "BindingsPerWorkflow.json";
    /// <summary>
    /// Set by BuildAsync. While true, the settings service is told the run is build-only,
    /// unused-dependency removal and the console database session are skipped, and the publish step
    /// after compilation does not run.
    /// </summary>
    private bool _onlyBuildStep;
    private readonly IProjectPackagerRepairService _projectPackagerRepairService;
    private readonly ILoadingFormService _loadingFormService;
    private readonly  ITelemetryProviderExtended _telemetryProvider;
    private readonly IUserMessageService _messageBoxService;
    private readonly IOutputLoggerService _outputLoggerService;
    /// <summary>
    /// These five fields are assigned only by the builder methods, not by the constructor, so they
    /// stay null until configured. BuildAndPublishAsyncInternal calls
    /// _publishSettingsService.GetSettings and _processor.SetupAsync without null checks, so both
    /// must be set before a publish.
    /// </summary>
    private IPublishValidationService _validationService;
    private IProjectPublishSettingsService _publishSettingsService;
    private IProjectCompilerService _compiler;
    private IPackProcessor _processor;
    private IPublisher _publisher;
    /// <summary>
    /// Copied onto the incoming settings by SetPublishOutputTypeInSettingsForProject. Until
    /// WithPublishOutputType is called, it holds the enum's default value.
    /// </summary>
    private PublishOutputType _publishOutputType;
    private readonly IPublishEventsService _publishEventsService;
    private readonly IPackageBindingsMetadataRepairService _packageBindingsMetadataRepairService;
    private readonly IProfile _profile;
    private readonly IProjectPackageManager _packageManager;
    private readonly IPublishRemoveUnusedDependenciesService _removeUnusedService;
    /// <summary>
    /// May be injected. When null, InitWorkflowProvider creates a
    /// PublishCompilationWorkflowProvider on first use and keeps it for later runs.
    /// </summary>
    private IProjectFilesProvider _publishCompilationWorkflowProvider;
    /// <summary>
    /// Wrapped in Lazy so the injected factory is invoked only on the first access to Value, and
    /// the same instance is reused afterwards.
    /// </summary>
    private readonly System.Lazy<IPackageBindingsGeneratorService> _packageBindingsGeneratorService;
    private readonly IPackagerDatabaseSessionFactory _dbServerFactory;
    private readonly System.IO.Abstractions.IFileSystem _fileSystem;
    private readonly IProjectPreprocessorService _projectPreprocessorService;
    /// <summary>
    /// Stored as a factory and invoked at each use. The compile paths call it once for the null
    /// check and again to run the cleanup.
    /// </summary>
    private readonly System.Func<ICleanupService> _cleanupServiceFactory;
    private readonly IProjectStatsProvider _projectStatsProvider;
    private readonly UiPath.Studio.Platform.PackageInfo.Services.IPlaformPackageInfoService _packageInfoService;
    private readonly ICodedWorkflowDirectoryProviderService _directoryProviderService;
    private readonly UiPath.Studio.OnlineServices.Services.IUserOperationsService _userOperationsService;
    private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystemService;
    private readonly IPackageDescriptorGenerator _packageDescriptorGenerator;
    private readonly ILocalAssembliesResolverFactory _localAssembliesResolverFactory;
    private readonly IGeneratedAssembliesShellService _generatedAssembliesShellService;
    private readonly IPerformanceLog _performanceLog;
    private readonly IWorkflowProjectRepository _projectRepository;

    /// <summary>
    /// Full publish. The Publish performance section brackets the shared pipeline, and End is
    /// reached after the pipeline returns.
    /// </summary>
    public async System.Threading.Tasks.Task PublishAsync(
      IWorkflowProjectModel projectModel,
      IPublishSettings settings)
    {
      this._performanceLog.Begin(PerformanceLogConstants.Publish);
      await this.BuildAndPublishAsyncInternal(projectModel, settings);
      this._performanceLog.End(PerformanceLogConstants.Publish, null, "PublishAsync");
    }

    /// <summary>
    /// Build only. The flag must be set before the shared pipeline runs, because the pipeline reads
    /// it while resolving settings, deciding on dependency removal and database setup, and after
    /// compiling.
    /// </summary>
    public async System.Threading.Tasks.Task BuildAsync(
      IWorkflowProjectModel projectModel,
      IPublishSettings settings)
    {
      this._onlyBuildStep = true;
      this._performanceLog.Begin(PerformanceLogConstants.Build);
      await this.BuildAndPublishAsyncInternal(projectModel, settings);
      this._performanceLog.End(PerformanceLogConstants.Build, null, "BuildAsync");
    }

    /// <summary>
    /// Shared pipeline. Validation and settings come first, then confirmation, and optional
    /// dependency removal runs before anything touches disk. Assembly generation, metadata repair,
    /// processor setup and compilation follow, and publishing runs only after a successful compile.
    /// Once settings are confirmed, the finally block runs every cleanup and completion
    /// notification, whatever the outcome.
    /// </summary>
    private async System.Threading.Tasks.Task BuildAndPublishAsyncInternal(
      IWorkflowProjectModel projectModel,
      IPublishSettings settings)
    {
      // The interval handle is disposed in the outer finally, so the timing covers early returns
      // too. A null model yields a null label and then returns at the next check.
      System.IDisposable _ = this._performanceLog.TrackInterval(projectModel?.TargetFramework.ToString(), "PublishService.BuildAndPublishAsyncInternal");
      try
      {
        IWorkflowProject inputProject = projectModel?.InternalProject;
        if (inputProject == null)
          return;
        // Validation is optional. Test-case output is validated with its own reason; every other
        // output type uses the plain publish reason.
        if (this._validationService != null && !await this._validationService.ValidateAsync(projectModel, this._publishOutputType == PublishOutputType.TestCases ? ValidationReason.PublishTestCases : ValidationReason.Publish))
          return;
        this._publishEventsService.NotifyExecuting();
        // Must run before GetSettings: it writes PublishOutputType, and for test-case publishing
        // of a non-test project also PackageName, onto the settings the service reads.
        this.SetPublishOutputTypeInSettingsForProject(ref settings, projectModel);
        ProjectPublishSettings publishSettings = await this._publishSettingsService.GetSettings(settings, projectModel, this._onlyBuildStep);
        // A null result means the settings step produced nothing to publish. The processor is
        // cleaned up and a cancel is raised, and no completion notification is sent on this
        // branch.
        if (publishSettings == null)
        {
          this._processor?.Cleanup();
          this._publishEventsService.NotifyCanceled();
        }
        else
        {
          // Subscribers to the confirmation may fill UpdatedFilesFolder on these args. The value
          // is copied back so later steps see it.
          PublishConfirmedEventArgs confirmedEventArgs = new PublishConfirmedEventArgs()
          {
            PublishOutputType = publishSettings.PublishOutputType
          };
          await this._publishEventsService.NotifyConfirmed(confirmedEventArgs);
          publishSettings.UpdatedFilesFolder = confirmedEventArgs.UpdatedFilesFolder;
          // Dependency removal may hand back a different model, and everything after this point
          // uses the returned model.
          if (this.ShouldRemoveUnusedDependencies(publishSettings))
            projectModel = await this._removeUnusedService.ExecuteAsync(projectModel);
          // Created before the try so the finally can always report completion. Success and Result
          // are set only by ExecutePublishStep, so a failed or build-only run reports the
          // defaults.
          PublishCompletedArgs completeArgs = new PublishCompletedArgs()
          {
            Settings = publishSettings
          };
          try
          {
            // Custom assemblies are generated before the resolver and processor set up.
            // _projectPackagerRepairService.Cleanup in the finally undoes this work.
            await this._projectPackagerRepairService.GenerateCustomAssembliesAsync(projectModel?.InternalProject, publishSettings);
            // The resolver is null when no factory was injected; a using block accepts null and
            // simply skips disposal.
            using (ILocalAssembliesResolver localAssembliesResolver = this._localAssembliesResolverFactory?.Create(projectModel))
            {
              // Bindings metadata is repaired against the original project's dependency assemblies
              // before the processor sees the project.
              this._packageBindingsMetadataRepairService.Repair(inputProject.ProjectDirectory, inputProject.GetAssemblies(AssemblySource.Dependencies).ToArray<string>());
              this._processor?.SetProjectModel(projectModel);
              this.InitWorkflowProvider(projectModel);
              // SetupAsync returns the project that is compiled and packed. Reassigning
              // inputProject makes the finally clean the temp compile directory of this processed
              // project.
              inputProject = await this._processor.SetupAsync(projectModel, publishSettings);
              (IEnumerable<string> compilableWorkflows, IEnumerable<string> cSharpSourceFiles) = this.GetCompilableFiles();
              // With compiler V3, workflows are cleaned up before bindings generation and
              // compilation read them.
              if (publishSettings.UseCompilerV3 && this._cleanupServiceFactory() != null)
                await this._cleanupServiceFactory().CleanupWorkflowsAsync(compilableWorkflows);
              // The standalone database session starts only under the Console profile and only
              // when publishing, not for a build-only run.
              if (UiPath.Studio.Contracts.Profile.ProfileKeys.IsConsole(this._profile) && !this._onlyBuildStep)
                await this.InitStandaloneDatabase(localAssembliesResolver, projectModel);
              // The package bindings file is produced from the same workflow and C# lists that are
              // about to be compiled.
              await this.EnsureBindingsFileIsGenerated(projectModel, compilableWorkflows, cSharpSourceFiles);
              IReadOnlyCollection<string> referencedAssemblies = PublishService.GetReferencedAssemblies(projectModel, publishSettings);
              // Starts as a completed null task, so telemetry below can await it even when
              // compilation fails and stats are never gathered.
              System.Threading.Tasks.Task<ProjectStats> projectStatsTask = System.Threading.Tasks.Task.FromResult<ProjectStats>(null);
              // Bundles the inputs CompileAsync needs. Workflows and source files come from the
              // provider, referenced assemblies from GetReferencedAssemblies, and local assemblies
              // from the model.
              PublishService.PackageCompilationDependencies compilationDependencies = new PublishService.PackageCompilationDependencies(compilableWorkflows, cSharpSourceFiles, referencedAssemblies, projectModel?.LocalAssemblies);
              // CompilerResult is converted to bool for its success state. Project stats are
              // gathered and the package is published only on success.
              if ((bool) await this.CompileAsync(compilationDependencies, inputProject, projectModel?.InternalProject, publishSettings))
              {
                if (this._projectStatsProvider != null)
                  projectStatsTask = this._projectStatsProvider.GetStats(projectModel);
                if (!this._onlyBuildStep)
                  await this.ExecutePublishStep(inputProject, publishSettings, completeArgs);
              }
              else
              {
                // The processor's error-or-cancel handling runs inside its own measured interval.
                using (this._performanceLog.TrackInterval(null, "Compilation failed or was cancelled"))
                  this._processor.HandleErrorOrCancel();
              }
              // Telemetry fires on both the success and failure paths; stats are present only when
              // the stats task was started above.
              this.FireAndForgetTelemetry(projectModel, publishSettings, projectStatsTask);
            }
          }
          catch (OperationCanceledException)
          {
            if (this._profile.ProfileKey == nameof (Console))
              throw;
          }
          catch (Exception ex)
          {
            // Any other failure is passed to the processor's error handling and shown to the user,
            // and under the Console profile it is rethrown after that.
            this._processor?.HandleErrorOrCancel();
            this._messageBoxService.ShowError(null, null, ex);
            if (this._profile.ProfileKey == nameof (Console))
              throw;
          }
          finally
          {
            this._compiler?.CleanUp(inputProject.Name, inputProject.PackageTempCompileDirectory);
            this._processor?.Cleanup();
            this._projectPackagerRepairService.Cleanup();
            this._publishEventsService.NotifyCompleted(completeArgs);
            await this._publishEventsService.NotifyCompletedAsync(completeArgs);
          }
        }
      }
      finally
      {
        _?.Dispose();
      }
    }

    /// <summary>
    /// Skipped when the project has no bindings file path. Null file lists become empty lists, a
    /// missing generator yields a completed task, and paths are resolved against the project file's
    /// directory.
    /// </summary>
    private async System.Threading.Tasks.Task EnsureBindingsFileIsGenerated(
      IWorkflowProjectModel projectModel,
      IEnumerable<string> compilableWorkflows,
      IEnumerable<string> cSharpSourceFiles)
    {
      string packageBindingsFilePath = projectModel?.InternalProject?.PackageBindingsFilePath;
      if (packageBindingsFilePath != null)
        await (this._packageBindingsGeneratorService.Value?.GeneratePackageBindingsFile((IReadOnlyCollection<string>) (compilableWorkflows?.ToList<string>() ?? new List<string>()), (IReadOnlyCollection<string>) (cSharpSourceFiles?.ToList<string>() ?? new List<string>()), packageBindingsFilePath, this._fileSystem.Path.GetDirectoryName(projectModel?.InternalProject.FilePath)) ?? System.Threading.Tasks.Task.CompletedTask);
    }

    /// <summary>
    /// Publish phase after a successful compile. For Process output a package descriptor is
    /// generated before packing. Success is derived from whether the publish captured an exception,
    /// and the result is shown through the legacy display path.
    /// </summary>
    private async System.Threading.Tasks.Task ExecutePublishStep(
      IWorkflowProject project,
      ProjectPublishSettings publishSettings,
      PublishCompletedArgs completeArgs)
    {
      // The telemetry scope wraps descriptor generation, packing, publishing and result display,
      // and is disposed even when one of them throws.
      TelemetryOperationScope<StudioTelemetryOperation> telemetryOperation = this._telemetryProvider.CreateTelemetryOperationScope("PublishOperation");
      try
      {
        if (publishSettings.PublishOutputType == PublishOutputType.Process)
          await this._packageDescriptorGenerator.GeneratePackageDescriptor(project);
        PublishService.InnerPublishResult result = await this.PublishAsyncLegacy(publishSettings, project.Name);
        completeArgs.Success = result.Exception == null;
        completeArgs.Result = result.PublishResult;
        await this.DisplayPublishResultLegacy(completeArgs, result);
      }
      finally {
        if (telemetryOperation != null)
          ((IDisposable) telemetryOperation).Dispose();
      }
    }

    /// <summary>
    /// Workflows are de-duplicated by normalized path, keeping the first of any entries whose
    /// normalized paths are equal. Both items are null when no provider is set.
    /// </summary>
    private (IEnumerable<string> workflows, IEnumerable<string> sourceFiles) GetCompilableFiles()
    {
      return (this._publishCompilationWorkflowProvider?.GetWorkflows().DistinctBy<string, string>((Func<string, string>) (x => x.NormalizePath())), this._publishCompilationWorkflowProvider?.GetCSharpSourceFiles());
    }

    /// <summary>
    /// Reports the legacy publish outcome. On success, event handlers get a chance to handle the
    /// result preview; if none marks it handled, an info dialog lists the files added to the
    /// package. On failure, the processor's error handling runs and then the error dialog is shown.
    /// </summary>
    private async System.Threading.Tasks.Task DisplayPublishResultLegacy(
      PublishCompletedArgs completeArgs,
      PublishService.InnerPublishResult result)
    {
      System.IDisposable _ = this._performanceLog.TrackInterval(null, nameof (DisplayPublishResultLegacy));
      try
      {
        if (completeArgs.Success)
        {
          UiPath.Studio.App.Publish.PublishResult publishResult = completeArgs.Result;
          string details = string.Join(Environment.NewLine, (IEnumerable<string>) publishResult.PackResult.AddedFiles);
          PreviewPublishCompletedArgs beforeShowArgs = new PreviewPublishCompletedArgs()
          {
            CompletedArgs = completeArgs,
            Details = details
          };
          await this._publishEventsService.NotifyPreviewPublishCompleted(beforeShowArgs);
          if (!beforeShowArgs.Handled)
          {
            // Measurement is paused while the dialog is shown, so time the user spends on it is
            // excluded from the interval.
            this._performanceLog.Pause();
            this._messageBoxService?.NewMessage(MessagePriority.Info, publishResult.PublishMessage).WithTitle(strings.InfoMessageBox_Title).WithDetails(details).WithCopyToClipboard().Show();
            this._performanceLog.Resume();
            return;
          }
        }
        else
        {
          this._processor?.HandleErrorOrCancel();
          this._performanceLog.Pause();
          // For an entitlements conflict, the dialog shows only the message and no exception
          // details; any other failure passes its exception along.
          this._messageBoxService.ShowError(result.ErrorMessage, strings.ErrorMessageBox_Title, PublishService.IsEntitlementsException(result.Exception) ? (Exception) null : result.Exception);
          this._performanceLog.Resume();
        }
      }
      finally
      {
        _?.Dispose();
      }
    }

    /// <summary>
    /// Creates the package with the processor and publishes it, inside a loading form. Errors are
    /// captured into the returned result rather than thrown, except under the Console profile,
    /// where the exception propagates after being logged.
    /// </summary>
    private async System.Threading.Tasks.Task<PublishService.InnerPublishResult> PublishAsyncLegacy(
      IPublishSettings publishSettings,
      string projectName)
    {
      System.IDisposable _ = this._performanceLog.TrackInterval("Create the nuget package and publish it", "PublishService.PublishAsync");
      try
      {
        PublishService.InnerPublishResult result = new PublishService.InnerPublishResult()
        {
          PublishResult = new UiPath.Studio.App.Publish.PublishResult()
          {
            ProjectName = projectName
          }
        };
        // The token source is disposed when the loading form completes. It is handed to the form,
        // and its token reaches both CreatePackage and Publish, so cancelling it stops whichever
        // step is running.
        using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource())
          await this._loadingFormService.ShowLoadingForm<bool>(strings.StatusBar_PublishingPackage, (Func<ProgressChangedDelegate, System.Threading.Tasks.Task<bool>>) (async onProgressChanged =>
          {
          // Forwards each packing progress report to the form as a percentage plus a status text
          // mapped from the current step.
          Progress<PackingProgress> progressIndicator = new Progress<PackingProgress>((Action<PackingProgress>) (p => onProgressChanged?.Invoke(p.CurrentProgressPercentage, PublishService.FromProgressToDisplayStatus(p.CurrentStep))));
          try
          {
            BuildPackageResult buildPackageResult = (await this._processor.CreatePackage(progressIndicator, cts.Token)).BuildPackageResult;
            result.PublishResult = await this._publisher.Publish(buildPackageResult, publishSettings, cts.Token);
          }
          catch (Exception ex)
          {
            ex.Trace();
            // A signing failure is reported with the package id that failed; any other exception
            // is wrapped in the generic publish error with its message.
            result.ErrorMessage = ex is PackageSigningException signingException ? string.Format(ExceptionMessages.UnableToSignPackage, signingException.PackageId) : string.Format(ExceptionMessages.PublishError, ex.Message);
            result.Exception = ex;
            this._outputLoggerService.Log(new LogEventArgs(DateTime.Now, ex.Message, UiPath.Models.LogLevel.Error));
            if (this._profile.ProfileKey == nameof (Console))
              throw;
          }
          // The form's own return value carries no information; the outcome travels in the
          // captured result object.
          return true;
        }), cts, true, true);
        return result;
      }
      finally {
        _?.Dispose();
      }
    }

    /// <summary>
    /// Maps a packing step to status-bar text. Four steps have their own text, and every other
    /// step, such as the starting one, shows the building-package text.
    /// </summary>
    private static string FromProgressToDisplayStatus(StepProgressEnum stepProgressEnum)
    {
      switch (stepProgressEnum)
      {
        case StepProgressEnum.StartSigning:
          return strings.StatusBar_SigningPackage;
        case StepProgressEnum.Compiling:
          return strings.CompilingActivities;
        case StepProgressEnum.Finished:
          return strings.StatusBar_PublishingPackage;
        case StepProgressEnum.StartSigningAssemblies:
          return strings.StatusBar_SigningAssemblies;
        default:
          return strings.StatusBar_BuildingPackage;
      }
    }

    /// <summary>
    /// Setup and compile for callers that pack on their own. Unlike the pipeline, this skips
    /// validation, events and the Console-profile check for the database session, and it loads the
    /// design-time assembly. It throws ProjectPackagerFailException when compilation fails and
    /// returns the processed project with the resolved settings. PerformPostPackOperations releases
    /// the processor, repair-service and database-session state set up here.
    /// </summary>
    public System.Threading.Tasks.Task<(IWorkflowProject, IPublishSettings)> PerformPrePackOperationsAsync(
      IWorkflowProjectModel projectModel,
      IPublishSettings settings)
    {
      System.Func<Activity, System.Threading.Tasks.Task<(IWorkflowProject, IPublishSettings)>> operationAsync = (async (Activity _) =>
      {
        // Settings are always resolved as a full publish here, never as build-only.
        ProjectPublishSettings publishSettings = await this._publishSettingsService.GetSettings(settings, projectModel, false);
        await this._projectPackagerRepairService.GenerateCustomAssembliesAsync(projectModel.InternalProject, publishSettings);
        using (ILocalAssembliesResolver localAssembliesResolver = this._localAssembliesResolverFactory?.Create(projectModel))
        {
          this._packageBindingsMetadataRepairService.Repair(projectModel.Directory, projectModel.GetAssemblies(AssemblySource.Dependencies).ToArray<string>());
          await this.InitStandaloneDatabase(localAssembliesResolver, projectModel);
          this._processor?.SetProjectModel(projectModel);
          this.InitWorkflowProvider(projectModel);
          // Loaded before processor setup and compilation so types from the design-time build are
          // available in the current process.
          this.LoadDesignTimeAssemblyForPrepack(projectModel);
          IWorkflowProject resProject = await this._processor.SetupAsync(projectModel, publishSettings);
          (IEnumerable<string> compilableWorkflows, IEnumerable<string> cSharpSourceFiles) = this.GetCompilableFiles();
          if (publishSettings.UseCompilerV3 && this._cleanupServiceFactory() != null)
            await this._cleanupServiceFactory().CleanupWorkflowsAsync(compilableWorkflows);
          await (this._packageBindingsGeneratorService.Value?.GeneratePackageBindingsFile((IReadOnlyCollection<string>) (compilableWorkflows?.ToList<string>() ?? new List<string>()), (IReadOnlyCollection<string>) (cSharpSourceFiles?.ToList<string>() ?? new List<string>()), projectModel.InternalProject.PackageBindingsFilePath, this._fileSystem.Path.GetDirectoryName(projectModel.InternalProject.FilePath)) ?? System.Threading.Tasks.Task.CompletedTask);
          IReadOnlyCollection<string> referencedAssemblies = PublishService.GetReferencedAssemblies(projectModel, publishSettings);
          PublishService.PackageCompilationDependencies compilationDependencies = new PublishService.PackageCompilationDependencies(compilableWorkflows, cSharpSourceFiles, referencedAssemblies, projectModel.LocalAssemblies);
          UiPath.Studio.ProjectCompiler.Models.CompilerResult compilerResult = await this.CompileAsync(compilationDependencies, resProject, projectModel.InternalProject, publishSettings);
          if (!(bool) compilerResult)
          {
            // Example: errors "A" and "B" give the CompileFailed text, a newline, then "Compile
            // errors: A", a newline and "B". With no errors only CompileFailed is used, and the
            // compiler's exception is attached as the inner exception.
            string str = string.Empty;
            if (compilerResult.CompilerErrors?.Any<string>() == true)
              str = Environment.NewLine + "Compile errors: " + string.Join(Environment.NewLine, compilerResult.CompilerErrors);
            throw new ProjectPackagerFailException(LocalizationResources.strings.CompileFailed + str, compilerResult.Exception);
          }
          // Tests the caller's settings rather than the resolved ones, and nothing in this method
          // writes PublishOutputType onto them first.
          if (settings.PublishOutputType == PublishOutputType.Process)
            await this._packageDescriptorGenerator.GeneratePackageDescriptor(resProject);
          return (resProject, publishSettings);
        }
      });
      // The work runs inside an end-to-end trace activity named after this method.
      return E2ETracing.Tracer.TraceActivity(operationAsync, nameof (PerformPrePackOperationsAsync));
    }

    /// <summary>
    /// Loads the design-time build assembly into the current process with LoadFrom. It is skipped
    /// when no shell service is injected or the file does not exist, and load errors are traced
    /// rather than thrown.
    /// </summary>
    private void LoadDesignTimeAssemblyForPrepack(IWorkflowProjectModel workflowProjectModel)
    {
      string assemblyPath = this._generatedAssembliesShellService?.GetDesignTimeBuildAssembly(workflowProjectModel);
      if (assemblyPath == null || !this._fileSystem.File.Exists(assemblyPath))
        return;
      try
      {
        System.Reflection.Assembly.LoadFrom(assemblyPath);
      }
      catch (Exception ex)
      {
        ex.Trace();
      }
    }

    /// <summary>
    /// Reinitialized on every call so the provider reflects the current project and the processor's
    /// compilation exclusions.
    /// </summary>
    private void InitWorkflowProvider(IWorkflowProjectModel projectModel)
    {
      if (this._publishCompilationWorkflowProvider == null)
        this._publishCompilationWorkflowProvider = (IProjectFilesProvider) new UiPath.WorkflowCompiler.Bindings.Common.PublishCompilationWorkflowProvider(this._packageManager);
      this._publishCompilationWorkflowProvider.Initialize(projectModel?.InternalProject, this._processor?.ExcludeFromCompilation);
    }

    /// <summary>
    /// Starts the database server session once. It returns early when no factory is injected or the
    /// factory already has a query service.
    /// </summary>
    private System.Threading.Tasks.Task InitStandaloneDatabase(
      IAssemblyLoader assemblyLoader,
      IWorkflowProjectModel projectModel)
    {
      return E2ETracing.Tracer.TraceActivity((Func<Activity, System.Threading.Tasks.Task>) (async (Activity _) =>
      {
        if (this._dbServerFactory == null || this._dbServerFactory.QueryService != null)
          return;
        // The bin directory is chosen by target framework, relative to the folder of the executing
        // assembly, and the server executable or its portable command line is looked up there.
        string targetBinDirectory = projectModel?.TargetFramework.GetTargetBinDirectory(this._fileSystem, this._fileSystem.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
        string exeOrPortableCommandLinePath = UiPath.Studio.Shared.Utilities.CommandLineUtils.GetExeOrPortableCommandLinePath(this._fileSystem, targetBinDirectory, "UiPath.Studio.DataBaseServer.exe");
        List<string> domainAssemblies = projectModel?.ReferencedAssemblies.ToList<string>();
        if (this._packageInfoService != null)
        {
          IReadOnlyCollection<UiPath.Studio.Platform.PackageInfo.Models.PlatformPackageInfo> designTimePackages = this._packageInfoService.GetDesignTimePackages(projectModel.TargetFramework, projectModel.AllPackages);
          // The session's assembly list is the project's referenced assemblies plus every file of
          // the design-time packages resolved for its framework and packages.
          domainAssemblies?.AddRange(designTimePackages.SelectMany<UiPath.Studio.Platform.PackageInfo.Models.PlatformPackageInfo, string>((System.Func<UiPath.Studio.Platform.PackageInfo.Models.PlatformPackageInfo, IEnumerable<string>>) (p => (IEnumerable<string>) p.Files)));
        }
        await this._dbServerFactory.BeginSession(assemblyLoader, projectModel.TargetFramework, domainAssemblies.ToArray(), projectModel.InternalProject.ProjectDirectory, "StandalonePackager", exeOrPortableCommandLinePath);
      }), nameof (InitStandaloneDatabase));
    }

    /// <summary>
    /// Counterpart to PerformPrePackOperationsAsync. It releases processor and repair-service state
    /// and ends the database session when a factory was injected.
    /// </summary>
    public async System.Threading.Tasks.Task PerformPostPackOperations(
      IWorkflowProjectModel projectModel)
    {
      this._processor?.Cleanup();
      this._projectPackagerRepairService.Cleanup();
      await (this._dbServerFactory?.EndSesssion() ?? System.Threading.Tasks.Task.CompletedTask);
    }

    /// <summary>
    /// Compiles the processed project. Generated service and bindings files are added to a list
    /// that is deleted again once the compiler returns. With no compiler configured, the step
    /// reports success without doing anything.
    /// </summary>
    private System.Threading.Tasks.Task<UiPath.Studio.ProjectCompiler.Models.CompilerResult> CompileAsync(
      PublishService.PackageCompilationDependencies deps,
      IWorkflowProject project,
      IWorkflowProject originalProject,
      ProjectPublishSettings settings)
    {
      System.Func<Activity, System.Threading.Tasks.Task<CompilerResult>> operationAsync = (async activity =>
      {
        using (this._performanceLog.TrackInterval(null, "PublishService.CompileAsync"))
        {
          if (this._compiler == null)
            return new CompilerResult()
            {
              Success = true
            };
          IProjectCompilerSettings compilerSettings = this.GetCompilerSettings(project, settings);
          List<CodeSourceFile> sourceFileDefinitions = CodeSourceParseUtil.GetSourceFileDefinitions(this._fileSystem, deps.sourceFiles);
          // Drops the performance-testing bootloader file, compared by absolute path under the
          // project directory. The filtered sequence feeds only the emptiness test below; the full
          // definitions list is what gets compiled.
          IEnumerable<CodeSourceFile> source = sourceFileDefinitions.Where<CodeSourceFile>((System.Func<CodeSourceFile, bool>) (x => !PathExtensions.IsPathEqual(x.FilePath, PathExtensions.MakeAbsolute(project.PerformanceTestingBootloaderPath, project.ProjectDirectory))));
          // When coded files should be generated, the generated files that are currently missing
          // are recorded so they can be deleted after compilation. Otherwise the list starts
          // empty.
          IList<string> missingGeneratedFiles = CodeGenerationRequestFactory.ShouldGenerateCodedFiles(originalProject, this._fileSystem) ? (this._codedWorkflowFileSystemService?.GetMissingGeneratedFiles(project?.ProjectDirectory) ?? new List<string>()) : (IList<string>) new List<string>();
          // The services file is skipped for Legacy projects and for Process output with no C#
          // sources. Example: a Process with no .cs files skips it, while a Library with none
          // generates it.
          bool generateServicesFile = (project == null || project.TargetFramework != UiPath.Shared.TargetFramework.Legacy) && (settings.PublishOutputType != PublishOutputType.Process || (deps.sourceFiles?.Any<string>() ?? false));
          if (generateServicesFile)
            await ProjectPackagerHelper.GenerateCodedWorkflowsServicesFile(this._projectPreprocessorService, this._loadingFormService, this._messageBoxService, originalProject, this._directoryProviderService, deps.referencedAssemblies, this._userOperationsService, this._performanceLog, this._profile, missingGeneratedFiles, this._fileSystem);
          // When real C# sources exist, the generated files are kept, so the list is emptied and
          // Cleanup leaves them in place.
          if (!CollectionUtilities.IsNullOrEmpty<CodeSourceFile>(source))
            missingGeneratedFiles = new List<string>();
          string bindingsPerWorkflowPath = null;
          if (PublishService.ShouldGeneratePerWorkflowBindingsFile(project, this._profile, settings))
          {
            bindingsPerWorkflowPath = this._fileSystem.Path.Combine(this._fileSystem.Path.GetDirectoryName(project?.FilePath), PublishService._bindingsPerWorkflowFileName);
            // Extract-as-library runs resolve bindings against the original project's directory
            // instead of the processed one.
            string projectDirectory = settings.InitiatedBy == "ExtractAsLibrary" ? settings.OriginalProjectDirectoryPath : project?.ProjectDirectory;
            if (projectDirectory == null)
              throw new ArgumentNullException(projectDirectory, nameof (projectDirectory));
            // Bindings are collected per workflow, with an empty map when no generator is
            // available, and serialized to JSON on disk for the compiler to read.
            Dictionary<string, IReadOnlyCollection<Binding>> bindings = await (this._packageBindingsGeneratorService.Value?.GetPerWorkflowBindings(deps.workflows ?? Array.Empty<string>(), deps.workflows ?? Array.Empty<string>(), projectDirectory) ?? System.Threading.Tasks.Task.FromResult<Dictionary<string, IReadOnlyCollection<Binding>>>(new Dictionary<string, IReadOnlyCollection<Binding>>()));
            this._fileSystem.File.WriteAllText(bindingsPerWorkflowPath, JsonSerializer.Serialize<Dictionary<string, IReadOnlyCollection<Binding>>>(bindings));
            // Added to the cleanup list so the bindings file is removed once the compiler returns.
            missingGeneratedFiles.Add(bindingsPerWorkflowPath);
          }
          List<CodeSourceFile> connectionFileDefinitions = CodeSourceParseUtil.GetSourceFileDefinitions(this._fileSystem, (IEnumerable<string>) (this._codedWorkflowFileSystemService?.GetConnectionFiles(project.ProjectDirectory) ?? new List<string>()));
          // Connection files are merged in by FilePath, and on a duplicate path the entry already
          // in the list is kept.
          sourceFileDefinitions = sourceFileDefinitions.UnionBy<CodeSourceFile, string>(connectionFileDefinitions, (System.Func<CodeSourceFile, string>) (m => m.FilePath)).ToList<CodeSourceFile>();
          // The same workflow list is passed in both workflow positions, together with the
          // bindings file path, which is null when none was written.
          UiPath.Studio.ProjectCompiler.Models.CompilerResult compilerResult = await this._compiler.CompileAsync(new IProjectCompilerService.ProjectCompilationDependencies(deps.workflows, deps.workflows, sourceFileDefinitions, deps.referencedAssemblies, deps.localAssemblies, bindingsPerWorkflowPath), project, compilerSettings, originalProject);
          // Runs only after the compiler returns, whatever the result, and deletes the files
          // gathered above.
          this.Cleanup(missingGeneratedFiles);
          return compilerResult;
        }
      });
      return E2ETracing.Tracer.TraceActivity(operationAsync, nameof (CompileAsync));
    }

    private static bool IsLibrary(ProjectPublishSettings settings) => settings.PublishOutputType == PublishOutputType.Library;

    /// <summary>
    /// Platform assemblies are added only when the settings carry them and the project is a
    /// non-Legacy library. Duplicates are removed by exact string match. Example: a.dll and b.dll
    /// plus platform b.dll and c.dll give a.dll, b.dll, c.dll.
    /// </summary>
    private static IReadOnlyCollection<string> GetReferencedAssemblies(
      IWorkflowProjectModel projectModel,
      IPublishSettings settings)
    {
      List<string> stringList = new List<string>(projectModel.ReferencedAssemblies);
      if (settings?.PlatformAssemblies != null && RequiresActivitiesMetadata(projectModel.InternalProject))
        stringList.AddRange(settings.PlatformAssemblies);
      return stringList.Distinct<string>().ToArray<string>();
    }

    /// <summary>
    /// Translates publish settings into compiler settings. Split compilation is always off, and a
    /// null project gives no output directory and IsWebApp false.
    /// </summary>
    private IProjectCompilerSettings GetCompilerSettings(
      IWorkflowProject project,
      ProjectPublishSettings publishSettings)
    {
      return new ProjectCompilerSettings()
      {
        Version = publishSettings.NewVersion,
        IncludeOriginalXaml = publishSettings.IncludeSources,
        AddActivitiesMetadata = PublishService.RequiresActivitiesMetadata(project),
        ActivitiesRootCategory = publishSettings.ActivitiesRootCategory,
        CompileExpressions = publishSettings.CompileExpressions,
        NeedsCurrentWorkingDirectoryResolve = publishSettings.HasResourceFiles,
        OutputDirectory = project?.PackageTempCompileDirectory,
        EnableSplitCompilation = false,
        UseCompilerV3 = publishSettings.UseCompilerV3,
        IsWebApp = project?.IsApp ?? false
      };
    }

    /// <summary>
    /// True only for non-Legacy projects whose output type is Library; a null project gives false.
    /// </summary>
    private static bool RequiresActivitiesMetadata(IWorkflowProject project)
    {
      if (project != null && project.TargetFramework == UiPath.Shared.TargetFramework.Legacy)
        return false;
      return project != null && project.DesignOptions.OutputType == OutputType.Library;
    }

    /// <summary>
    /// Two feature flags gate removal, one for libraries and one for other output types. The user
    /// setting must also be on, and a build-only run never removes dependencies.
    /// </summary>
    private bool ShouldRemoveUnusedDependencies(ProjectPublishSettings publishSettings)
    {
      if (this._removeUnusedService == null || this._onlyBuildStep)
        return false;
      bool enabled = publishSettings.PublishOutputType == PublishOutputType.Library ? this._profile.GetFlag("EnablePublishRemoveUnusedDependenciesForLibraries") : this._profile.GetFlag("EnablePublishRemoveUnusedDependencies");
      return enabled && publishSettings.RemoveUnusedDependencies;
    }

    /// <summary>
    /// Requires a non-Legacy project (or none), the exported-connections flag and Library output.
    /// </summary>
    private static bool ShouldGeneratePerWorkflowBindingsFile(
      IWorkflowProject project,
      IProfile profile,
      ProjectPublishSettings settings)
    {
      return (project == null || project.TargetFramework != UiPath.Shared.TargetFramework.Legacy) && profile.GetFlag("EnableLibraryExportedConnections") && PublishService.IsLibrary(settings);
    }

    /// <summary>
    /// The dependency-removal and stats factories are invoked here, once, and the stats factory may
    /// return null, which later callers check. The bindings generator factory is deferred to first
    /// use through Lazy, and the cleanup factory is stored to be called later.
    /// </summary>
    public PublishService(
      IProjectPackagerRepairService projectPackagerRepairService,
      ILoadingFormService loadingFormService,
      ITelemetryProviderExtended telemetryProvider,
      IUserMessageService messageBoxService,
      IOutputLoggerService outputLoggerService,
      IPublishEventsService publishEventsService,
      System.Func<IPackageBindingsGeneratorService> packageBindingsGeneratorServiceFactory,
      IPackageBindingsMetadataRepairService packageBindingsMetadataRepairService,
      IProfile profile,
      IProjectPackageManager packageManager,
      System.Func<IPublishRemoveUnusedDependenciesService> removeUnusedDependenciesServiceFactory,
      System.Func<IProjectStatsProvider> projectStatsProviderFactory,
      System.IO.Abstractions.IFileSystem fileSystem,
      IProjectPreprocessorService projectPreprocessorService,
      System.Func<ICleanupService> cleanupServiceFactory,
      IPerformanceLog performanceLog,
      IPackageDescriptorGenerator packageDescriptorGenerator,
      IWorkflowProjectRepository projectRepository,
      IPackagerDatabaseSessionFactory dbServerFactory = null,
      IProjectFilesProvider publishCompilationWorkflowProvider = null,
      UiPath.Studio.Platform.PackageInfo.Services.IPlaformPackageInfoService packageInfoService = null,
      ICodedWorkflowDirectoryProviderService directoryProviderService = null,
      ICodedWorkflowFileSystemService codedWorkflowFileSystemService = null,
      UiPath.Studio.OnlineServices.Services.IUserOperationsService userOperationsService = null,
      ILocalAssembliesResolverFactory localAssembliesResolverFactory = null,
      IGeneratedAssembliesShellService generatedAssembliesShellService = null)
    {
      this._projectPackagerRepairService = projectPackagerRepairService;
      this._loadingFormService = loadingFormService;
      this._telemetryProvider = telemetryProvider;
      this._messageBoxService = messageBoxService;
      this._outputLoggerService = outputLoggerService;
      this._publishEventsService = publishEventsService;
      this._packageDescriptorGenerator = packageDescriptorGenerator;
      this._packageBindingsMetadataRepairService = packageBindingsMetadataRepairService;
      this._packageBindingsGeneratorService = new System.Lazy<IPackageBindingsGeneratorService>((System.Func<IPackageBindingsGeneratorService>) (() => packageBindingsGeneratorServiceFactory()));
      this._profile = profile;
      this._packageManager = packageManager;
      this._removeUnusedService = removeUnusedDependenciesServiceFactory();
      this._publishCompilationWorkflowProvider = publishCompilationWorkflowProvider;
      this._projectPreprocessorService = projectPreprocessorService;
      this._dbServerFactory = dbServerFactory;
      this._fileSystem = fileSystem;
      this._projectStatsProvider = projectStatsProviderFactory();
      this._cleanupServiceFactory = cleanupServiceFactory;
      this._packageInfoService = packageInfoService;
      this._directoryProviderService = directoryProviderService;
      this._userOperationsService = userOperationsService;
      this._codedWorkflowFileSystemService = codedWorkflowFileSystemService;
      this._localAssembliesResolverFactory = localAssembliesResolverFactory;
      this._generatedAssembliesShellService = generatedAssembliesShellService;
      this._performanceLog = performanceLog;
      this._projectRepository = projectRepository;
    }

    /// <summary>
    /// Each builder method mutates this instance and returns it. BuildPublisher and
    /// BuildPackagerHelper return the same object, so all configuration is shared between both
    /// roles.
    /// </summary>
    public IBuildablePublishService WithValidation(IPublishValidationService validationService)
    {
      this._validationService = validationService;
      return this;
    }

    public IBuildablePublishService WithSettingsConfigurator(
      IProjectPublishSettingsService publishSettingsService)
    {
      this._publishSettingsService = publishSettingsService;
      return this;
    }

    public IBuildablePublishService WithCompiler(IProjectCompilerService compiler)
    {
      this._compiler = compiler;
      return this;
    }

    public IBuildablePublishService WithProcessor(IPackProcessor packProcessor)
    {
      this._processor = packProcessor;
      return this;
    }

    public IBuildablePublishService WithPublisher(IPublisher publisher)
    {
      this._publisher = publisher;
      return this;
    }

    public IBuildablePublishService WithPublishOutputType(PublishOutputType publishOutputType)
    {
      this._publishOutputType = publishOutputType;
      return this;
    }

    public IPublishService BuildPublisher()
    {
      return this;
    }

    public IPackagerHelperService BuildPackagerHelper()
    {
      return this;
    }

    /// <summary>
    /// Publish flow where the caller builds the packages. Validation and settings come first.
    /// Packages come from buildPackageFunc, and this class signs, publishes, updates the project
    /// version on success, sends telemetry and shows the result. A null project does nothing.
    /// </summary>
    public async System.Threading.Tasks.Task PublishAsync(
      IWorkflowProjectModel project,
      IPublishSettings settings,
      System.Func<IPublishSettings, System.Threading.Tasks.Task<BuildPackageResult>> buildPackageFunc)
    {
      if (project == null)
        return;
      using (this._performanceLog.TrackInterval(project.TargetFramework.ToString(), "PublishService.PublishAsync"))
      {
        this._performanceLog.Begin(PerformanceLogConstants.Publish);
        // Ends the Publish performance section in the finally, so it closes on every exit path,
        // including early returns and exceptions.
        DisposableAction performanceLogEndAction = new DisposableAction((Action) (() => this._performanceLog.End(PerformanceLogConstants.Publish, null, "PublishAsync")));
        try
        {
          // A validation failure is logged as an error in the output rather than raising an event.
          if (!await this.IsValid(project, this._validationService, this._publishOutputType))
          {
            this._outputLoggerService.Log(new LogEventArgs(DateTime.Now, "Project publish aborted due to validation errors.", UiPath.Models.LogLevel.Error)
            {
              Source = LogEventSource.Studio
            });
          }
          else
          {
            this._publishEventsService.NotifyExecuting();
            ProjectPublishSettings publishSettings = await this.GetUpdatedSettings(settings, project);
            // A null result from the settings step ends the run with a cancel notification and no
            // completion notifications.
            if (publishSettings == null)
              this._publishEventsService.NotifyCanceled();
            else
            {
              // Completion is signalled from the finally for any outcome once settings exist. Each
              // notification gets fresh args with only Settings filled, so Success keeps its
              // default.
              AsyncDisposable publishEventCompleteAction = new AsyncDisposable((System.Func<ValueTask>) (async () =>
              {
                this._publishEventsService.NotifyCompleted(new PublishCompletedArgs()
                {
                  Settings = publishSettings
                });
                await this._publishEventsService.NotifyCompletedAsync(new PublishCompletedArgs()
                {
                  Settings = publishSettings
                });
              }));
              try
              {
                this._outputLoggerService.ChangeSource(new LogEventSource?(LogEventSource.Studio));
                project = await this.RemoveUnusedDependencies(project, publishSettings);
                // When the delegate returns null, nothing is published and no result dialog
                // appears; only the completion notifications fire.
                BuildPackageResult packPackageResult = await buildPackageFunc.Invoke(publishSettings);
                if (packPackageResult != null)
                {
                  PublishService.InnerPublishResult result;
                  using (this._telemetryProvider.CreateTelemetryOperationScope("PublishOperation"))
                    result = await this.PublishPackages(packPackageResult, publishSettings);
                  if (result != null)
                  {
                    // The version is saved to the project only when publishing raised no
                    // exception.
                    if (result.Exception == null)
                      this.UpdateProjectVersion(project, publishSettings.NewVersion);
                    // Stats are requested only when a provider exists; otherwise the telemetry
                    // gets a completed null task.
                    this.FireAndForgetTelemetry(project, publishSettings, this._projectStatsProvider?.GetStats(project) ?? System.Threading.Tasks.Task.FromResult<ProjectStats>(null));
                    await this.DisplayPublishResult(new PublishCompletedArgs()
                    {
                      Success = result.Exception == null,
                      Settings = publishSettings,
                      Result = result.PublishResult
                    }, result);
                  }
                }
              }
              finally
              {
                if (publishEventCompleteAction != null)
                  await publishEventCompleteAction.DisposeAsync();
              }
            }
          }
        }
        finally
        {
          performanceLogEndAction?.Dispose();
        }
      }
    }

    /// <summary>
    /// Writes the output type onto the settings, resolves them as a full publish, and lets
    /// confirmation subscribers supply UpdatedFilesFolder. Returns null when the settings service
    /// does.
    /// </summary>
    private async System.Threading.Tasks.Task<ProjectPublishSettings> GetUpdatedSettings(
      IPublishSettings settings,
      IWorkflowProjectModel project)
    {
      this.SetPublishOutputTypeInSettingsForProject(ref settings, project);
      ProjectPublishSettings publishSettings = await this._publishSettingsService.GetSettings(settings, project, false);
      if (publishSettings != null)
      {
        PublishConfirmedEventArgs confirmedEventArgs = new PublishConfirmedEventArgs()
        {
          PublishOutputType = publishSettings.PublishOutputType
        };
        await this._publishEventsService.NotifyConfirmed(confirmedEventArgs);
        publishSettings.UpdatedFilesFolder = confirmedEventArgs.UpdatedFilesFolder;
      }
      return publishSettings;
    }

    /// <summary>
    /// Lists the package path first, then the package's files under content, lib and contentFiles,
    /// in that order.
    /// </summary>
    private static IEnumerable<string> GetPackageContent(string packagePath)
    {
      using (PackageArchiveReader packageArchiveReader = new PackageArchiveReader(packagePath))
        return ((IEnumerable<string>) new string[1]
        {
          packagePath
        }).Concat<string>(packageArchiveReader.GetFiles("content")).Concat<string>(packageArchiveReader.GetFiles("lib")).Concat<string>(packageArchiveReader.GetFiles("contentFiles"));
    }

    /// <summary>
    /// Joins the main package listing with the runtime package listing, when there is one, one path
    /// per line.
    /// </summary>
    private string GetPackageResultDetailsMessage(BuildPackageResult packageResult)
    {
      string resultDetailsMessage = string.Join(Environment.NewLine, PublishService.GetPackageContent(packageResult.NuGetFilePath));
      if (packageResult.RuntimePackageFilePath != null)
        resultDetailsMessage = resultDetailsMessage + Environment.NewLine + string.Join(Environment.NewLine, PublishService.GetPackageContent(packageResult.RuntimePackageFilePath));
      return resultDetailsMessage;
    }

    /// <summary>
    /// Signs only when a certificate path is set, and logs a message first. With a runtime package,
    /// both are signed in one call, runtime first; otherwise only the main package is signed.
    /// </summary>
    private System.Threading.Tasks.Task SignPackagesAsync(
      CertificateInfo certificateInfo,
      BuildPackageResult packageResult)
    {
      if (certificateInfo?.CertificatePath != null)
      {
        this._outputLoggerService.Log(new LogEventArgs()
        {
          Timestamp = DateTime.Now,
          ShortMessage = strings.PublishService_SignPackages_Log,
          Level = UiPath.Models.LogLevel.Info,
          Source = LogEventSource.Studio
        });
        return packageResult.RuntimePackageFilePath != null ? UiPath.NuGet.Signing.SignPackageService.SignPackageAsync(certificateInfo, (IReadOnlyList<string>) new string[2]
        {
          packageResult.RuntimePackageFilePath,
          packageResult.NuGetFilePath
        }) : UiPath.NuGet.Signing.SignPackageService.SignPackageAsync(certificateInfo, packageResult.NuGetFilePath);
      }
      return System.Threading.Tasks.Task.CompletedTask;
    }

    private async System.Threading.Tasks.Task<bool> IsValid(
      IWorkflowProjectModel project,
      IPublishValidationService publishValidationService,
      PublishOutputType publishOutputType)
    {
      // Validation is optional. A missing validator counts as valid, and test-case output uses the
      // test-case validation reason.
      if (publishValidationService != null && !await publishValidationService.ValidateAsync(project, publishOutputType == PublishOutputType.TestCases ? ValidationReason.PublishTestCases : ValidationReason.Publish))
        return false;
      return true;
    }

    /// <summary>
    /// Always overwrites the output type with the configured one. When publishing test cases from a
    /// project that is not a test project, the package name is replaced with the derived test-cases
    /// name.
    /// </summary>
    private void SetPublishOutputTypeInSettingsForProject(
      ref IPublishSettings settings,
      IWorkflowProjectModel project)
    {
      settings.PublishOutputType = this._publishOutputType;
      if (project?.OutputType != OutputType.Tests && this._publishOutputType == PublishOutputType.TestCases)
        settings.PackageName = Extensions.GetTestCasesProjectName(project);
    }

    /// <summary>
    /// Applies the same flag-and-setting gate as ShouldRemoveUnusedDependencies, without the
    /// build-only check, logs the step, and returns either the original model or the pruned one.
    /// </summary>
    private async System.Threading.Tasks.Task<IWorkflowProjectModel> RemoveUnusedDependencies(
      IWorkflowProjectModel project,
      ProjectPublishSettings publishSettings)
    {
      if (this._removeUnusedService == null)
        return project;
      bool enabled = publishSettings.PublishOutputType == PublishOutputType.Library ? this._profile.GetFlag("EnablePublishRemoveUnusedDependenciesForLibraries") : this._profile.GetFlag("EnablePublishRemoveUnusedDependencies");
      if (!enabled || !publishSettings.RemoveUnusedDependencies)
        return project;
      this._outputLoggerService.Log(new LogEventArgs()
      {
        ShortMessage = strings.PublishService_RemoveUnused_Log,
        Level = UiPath.Models.LogLevel.Info,
        Source = LogEventSource.Studio
      });
      return await this._removeUnusedService.ExecuteAsync(project);
    }

    /// <summary>
    /// Signs, logs, and publishes without a cancellation token, inside a loading form. Any
    /// exception, signing failures included, is captured into the returned result and logged, and
    /// never rethrown here.
    /// </summary>
    private async System.Threading.Tasks.Task<PublishService.InnerPublishResult> PublishPackages(
      BuildPackageResult packages,
      ProjectPublishSettings publishSettings)
    {
      System.IDisposable _ = this._performanceLog.TrackInterval("Sign the nuget packages and publish them", "PublishService.PublishPackages");
      try
      {
        return await this._loadingFormService.ShowLoadingForm<PublishService.InnerPublishResult>(strings.StatusBar_PublishingPackage, (Func<ProgressChangedDelegate, System.Threading.Tasks.Task<PublishService.InnerPublishResult>>) (async p =>
        {
          PublishService.InnerPublishResult result = new PublishService.InnerPublishResult();
          try
          {
            await this.SignPackagesAsync(publishSettings.CertificateInfo, packages);
            // Log text is "Id Version", with ", Id Version" appended for the runtime package when
            // one exists.
            string str = packages.NuGetPackage.Id + " " + packages.NuGetPackage.Version;
            if (packages.RuntimePackageFilePath != null)
              str = str + ", " + packages.RuntimePackage.Id + " " + packages.RuntimePackage.Version;
            this._outputLoggerService.Log(new LogEventArgs()
            {
              ShortMessage = string.Format(strings.PublishService_PublishPackages_Start_Log, str, publishSettings.FeedModel.Name)
            });
            result.PublishResult = await this._publisher.Publish(packages, publishSettings, System.Threading.CancellationToken.None);
            this._outputLoggerService.Log(new LogEventArgs()
            {
              ShortMessage = result.PublishResult.PublishMessage,
              Level = UiPath.Models.LogLevel.Info,
              Source = LogEventSource.Studio
            });
          }
          catch (Exception ex)
          {
            ex.Trace();
            result.ErrorMessage = ex is PackageSigningException signingException ? string.Format(ExceptionMessages.UnableToSignPackage, signingException.PackageId) : string.Format(ExceptionMessages.PublishError, ex.Message);
            result.Exception = ex;
            this._outputLoggerService.Log(new LogEventArgs(DateTime.Now, result.ErrorMessage, UiPath.Models.LogLevel.Error)
            {
              Source = LogEventSource.Studio
            });
          }
          return result;
        }), true, null);
      }
      finally
      {
        _?.Dispose();
      }
    }

    /// <summary>
    /// Shows an info dialog only when publishing succeeded and the pack result has a NuGet file
    /// path, unless a preview-event handler marks it handled. Every other case, including a success
    /// with no package path, falls through to the error dialog with the captured message.
    /// </summary>
    private async System.Threading.Tasks.Task DisplayPublishResult(
      PublishCompletedArgs completeArgs,
      PublishService.InnerPublishResult result)
    {
      System.IDisposable _ = this._performanceLog.TrackInterval(null, nameof (DisplayPublishResult));
      try
      {
        if (completeArgs.Success)
        {
          UiPath.Studio.App.Publish.PublishResult publishResult = completeArgs.Result;
          if (publishResult != null && publishResult.PackResult?.NuGetFilePath != null)
          {
            string details = string.Join(Environment.NewLine, this.GetPackageResultDetailsMessage(publishResult.PackResult));
            PreviewPublishCompletedArgs beforeShowArgs = new PreviewPublishCompletedArgs()
            {
              CompletedArgs = completeArgs,
              Details = details
            };
            await this._publishEventsService.NotifyPreviewPublishCompleted(beforeShowArgs);
            if (beforeShowArgs.Handled)
              return;
            this._performanceLog.Pause();
            this._messageBoxService?.NewMessage(MessagePriority.Info, publishResult.PublishMessage).WithTitle(strings.InfoMessageBox_Title).WithDetails(details).WithCopyToClipboard().Show();
            this._performanceLog.Resume();
            return;
          }
        }
        this._performanceLog.Pause();
        // For an entitlements conflict, the dialog shows only the message, and measurement is
        // paused while the dialog stays open.
        this._messageBoxService.ShowError(result.ErrorMessage, strings.ErrorMessageBox_Title, PublishService.IsEntitlementsException(result.Exception) ? (Exception) null : result.Exception);
        this._performanceLog.Resume();
      }
      finally
      {
        _?.Dispose();
      }
    }

    /// <summary>
    /// Starts the analytics task without awaiting it. Every exception inside, including one from
    /// the stats task, is traced and swallowed, so a telemetry failure cannot affect the publish
    /// result.
    /// </summary>
    private void FireAndForgetTelemetry(
      IWorkflowProjectModel projectModel,
      ProjectPublishSettings publishSettings,
      System.Threading.Tasks.Task<ProjectStats> projectStatsTask)
    {
      async System.Threading.Tasks.Task TrackProjectForAnalytics()
      {
        try
        {
          ProjectTelemetry projectTelemetry = projectModel.GetProjectTelemetryObject();
          ProjectStats projectStats = await projectStatsTask;
          ProjectTelemetry extendedProjectTelemetry = AnalyticsUtils.ExtendProjectTelemetry(projectTelemetry, projectStats);
          await this.TrackInAnalytics(projectModel?.InternalProject, projectModel, publishSettings, extendedProjectTelemetry).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
          ex.Trace();
        }
      }
      TrackProjectForAnalytics();
    }

    /// <summary>
    /// Takes the text after the first space, then keeps it up to its last space, trimmed. Example:
    /// "Orchestrator Shared Folder Feed" gives "Shared Folder"; "Local", with no space, makes
    /// Substring(0, -1) throw, and the result is an empty string.
    /// </summary>
    private static string ParseFolderName(string feedModelName)
    {
      try
      {
        string str = feedModelName.Substring(feedModelName.IndexOf(" ") + 1);
        return str.Substring(0, str.LastIndexOf(" ")).Trim();
      }
      catch
      {
        // ignored
      }
      return "";
    }

    /// <summary>
    /// An empty feed name gives an empty string. A feed named "custom" (case-insensitive) reports
    /// its feed URL, and other names are parsed for the folder part.
    /// </summary>
    private static string GetPublishFolderName(ProjectPublishSettings publishSettings)
    {
      string name = publishSettings?.FeedModel.Name;
      if (string.IsNullOrEmpty(name))
        return string.Empty;
      return name.ToLower() == "custom" ? publishSettings?.FeedModel.FeedUrl : PublishService.ParseFolderName(name);
    }

    private static string GetPublishOrchestratorUrl(ProjectPublishSettings publishSettings)
    {
      // Custom feeds report "local"; other feeds report their publish URL.
      return (publishSettings?.FeedModel.Name)?.ToLower() == "custom" ? "local" : publishSettings?.FeedModel.PublishUrl;
    }

    /// <summary>
    /// Counts bindings across all workflow files, discarding duplicate connections. Returns 0 when
    /// no generator exists or the query fails.
    /// </summary>
    private async System.Threading.Tasks.Task<int> GetBindingsCount(
      IWorkflowProjectModel projectModel)
    {
      try
      {
        if (this._packageBindingsGeneratorService.Value == null)
          return 0;
        var bindings = await this._packageBindingsGeneratorService.Value.QueryBindingsDiscardingDuplicateConnections(projectModel?.GetAllWorkflowFiles() ?? Array.Empty<string>());
        return bindings != null ? bindings.Count : 0;
      }
      catch (Exception ex)
      {
        ex.Trace();
      }
      return 0;
    }

    /// <summary>
    /// Builds the PublishProject telemetry event. Nullable flags are turned into strings, so a
    /// missing value becomes an empty string. Example: no certificate gives Signed "", while a
    /// certificate with an empty path gives "False".
    /// </summary>
    private async System.Threading.Tasks.Task TrackInAnalytics(
      IWorkflowProject project,
      IWorkflowProjectModel projectModel,
      ProjectPublishSettings publishSettings,
      ProjectTelemetry projectTelemetry)
    {
      UiPath.Studio.Contracts.Publish.PublishSettings baseSettings = publishSettings;
      PublishProjectProperties properties = new PublishProjectProperties();
      properties.ProjectType = project?.DesignOptions != null ? project.DesignOptions.OutputType.ToString() : "";
      properties.ProcessRequiresInteraction = project?.RuntimeOptions?.RequiresUserInteraction.ToString();
      properties.SupportsPersistence = project?.RuntimeOptions?.SupportsPersistence.ToString();
      properties.PublishLocation = baseSettings?.FeedModel?.PublishTarget?.ToString();
      CertificateInfo certificateInfo = baseSettings?.CertificateInfo;
      bool? signed = certificateInfo != null ? !string.IsNullOrEmpty(certificateInfo.CertificatePath) : null;
      properties.Signed = signed.ToString();
      bool? usesTimestamper = certificateInfo != null ? !string.IsNullOrEmpty(certificateInfo.Timestamper) : null;
      properties.UsesTimestamper = usesTimestamper.ToString();
      string releaseNotes = baseSettings?.ReleaseNotes;
      bool? hasReleaseNotes = releaseNotes != null ? !string.IsNullOrWhiteSpace(releaseNotes) : null;
      properties.HasReleaseNotes = hasReleaseNotes.ToString();
      properties.IsPrerelease = project?.ProjectVersion?.IsPrerelease.ToString();
      properties.FolderName = PublishService.GetPublishFolderName(publishSettings);
      properties.OrchestratorUrl = PublishService.GetPublishOrchestratorUrl(publishSettings);
      properties.TargetFramework = project?.TargetFramework.ToString();
      // Only whether any bindings exist is reported, not their count.
      properties.Bindings = await this.GetBindingsCount(projectModel) > 0;
      List<(string, object)> valueTupleList = new List<(string, object)>()
      {
        ("ActionName", "PublishProject"),
        ("PublishProjectProperties", properties),
        ("Project", projectTelemetry)
      };
      this._telemetryProvider.FireEvent("PublishProject", (IReadOnlyCollection<(string, object)>) valueTupleList);
    }

    /// <summary>
    /// Writes the new version into the project, persists it through the repository and logs the
    /// change.
    /// </summary>
    private void UpdateProjectVersion(IWorkflowProjectModel project, ProjectVersion newVersion)
    {
      project.InternalProject.UpdateProjectVersion(newVersion);
      this._projectRepository.Save(project.InternalProject, null);
      this._outputLoggerService.Log(new LogEventArgs()
      {
        ShortMessage = string.Format(strings.PublishService_UpdateProjectVersion_Log, newVersion),
        Level = UiPath.Models.LogLevel.Info,
        Source = LogEventSource.Studio
      });
    }

    /// <summary>
    /// Matches only when the inner exception is an Orchestrator HTTP 409 Conflict with server error
    /// code 1004. The display methods then omit exception details.
    /// </summary>
    internal static bool IsEntitlementsException(Exception ex)
    {
      return ex?.InnerException is OrchestratorHttpException orchestratorHttpException && orchestratorHttpException.StatusCode == System.Net.HttpStatusCode.Conflict && (int) orchestratorHttpException.ServerErrorCode == 1004;
    }

    /// <summary>
    /// Compile inputs passed from the pipeline and pre-pack paths into CompileAsync.
    /// </summary>
    private sealed record PackageCompilationDependencies(
      IEnumerable<string> workflows,
      IEnumerable<string> sourceFiles,
      IEnumerable<string> referencedAssemblies,
      IEnumerable<string> localAssemblies);
}
