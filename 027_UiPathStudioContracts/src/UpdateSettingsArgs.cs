/*
 * Names the settings that changed, each as a key plus a project configuration; the collection
 * starts empty rather than null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UiPath.Project;
using UiPath.Project.ProjectSettings;

namespace UiPath.Studio.Contracts;

public sealed class UpdateSettingsArgs
{
    public IReadOnlyCollection<SettingConfigurationId> ChangedSettings { get; set; } = [];
}

public sealed record SettingConfigurationId(string Key, ProjectConfiguration Configuration);
