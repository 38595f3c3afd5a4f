/*
 * Contract that derives project publish settings from default settings and a project;
 * onlyBuildStep defaults to false.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface IProjectPublishSettingsService
{
    Task<ProjectPublishSettings> GetSettings(IPublishSettings defaultSettings, IProject project, bool onlyBuildStep = false);
}
