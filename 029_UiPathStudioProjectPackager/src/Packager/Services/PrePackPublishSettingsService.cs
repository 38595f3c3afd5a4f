/*
 * Produces publish settings for the pre-pack step. It copies selected fields from the default
 * settings, computes SplitOutput, and carries over NuGet file groups when the defaults are a
 * ProjectPublishSettings. PublishSettingsUpdater then adjusts the result using the project and
 * version service, and CompileExpressions is forced on last.
 */
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public sealed class PrePackPublishSettingsService : IProjectPublishSettingsService
{
    private IProjectVersionService _projectVersionService;

    public PrePackPublishSettingsService(IProjectVersionService _projectVersionService)
    {
        this._projectVersionService = _projectVersionService;
    }

    public async Task<ProjectPublishSettings> GetSettings(IPublishSettings defaultSettings, IProject project,
        bool onlyBuildStep = false)
    {
        var projectPublishSettings = new ProjectPublishSettings
        {
            SeparateRuntimeDependencies = defaultSettings.SeparateRuntimeDependencies,
            IncludeSources = defaultSettings.IncludeSources,
            PublishOutputType = defaultSettings.PublishOutputType,
            Author = defaultSettings.Author,
            UseCompilerV3 = defaultSettings.UseCompilerV3,
            SignToolPath = defaultSettings.SignToolPath,
            CertificateInfo =
            {
                CertificatePath = defaultSettings.CertificateInfo?.CertificatePath
            },
            SplitOutput = ShouldSplitOutput(defaultSettings, project)
        };

        if (defaultSettings is ProjectPublishSettings settings)
        {
            // The defaults' own list is created if null, and both objects then share that list
            // instance, so later changes through either are seen by both.
            settings.NugetFileGroups ??= [];
            projectPublishSettings.NugetFileGroups = settings.NugetFileGroups;
        }

        PublishSettingsUpdater.Update(defaultSettings, project, projectPublishSettings, _projectVersionService);

        // Set after the updater, so the value is true whatever Update did.
        projectPublishSettings.CompileExpressions = true;

        return projectPublishSettings;
    }

    private static bool ShouldSplitOutput(IPublishSettings settings, IProject project)
    {
        // Output is split only when runtime dependencies are separated, the target framework is
        // known and the output type is Library; for example, SeparateRuntimeDependencies true with
        // an Unknown framework gives false.
        return settings.SeparateRuntimeDependencies && project.TargetFramework switch
        {
            TargetFramework.Unknown => false,
            _ => settings.PublishOutputType is PublishOutputType.Library
        };
    }
}
