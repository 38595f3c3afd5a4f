/*
 * Extends the base job model with the published process and flags about how the job is run. The
 * derived values look at the overrides first, then the project, then the process.
 */
using UiPath.Service.Api.Configuration;
using System.Diagnostics;
using UiPath.Shared;
using Newtonsoft.Json;

namespace UiPath.Models;
    
public sealed class JobModel : BaseJobModel
{
    public JobModel()
    {
    }

    public PublishedProcess Process { get; set; }
    public bool IsStudioMasterJob { get; set; }
    public CredentialTelemetry CredentialTelemetry { get; set; }
    public bool NotifyServer { get; set; } = true;
    public bool DeferInstallation { get; set; }
    [JsonIgnore]
    public IEnvironment Environment { get; set; }
    [JsonIgnore]
    public Activity JobStartupActivity { get; set; }
    [JsonIgnore]
    public string NameAndId => ProjectName + "/" + Id.ToString();
    /// <summary>
    /// Uses Project when present. Otherwise Process must be set, or reading this property throws.
    /// </summary>
    [JsonIgnore]
    public TargetFramework TargetFramework => Project?.TargetFramework ?? Process.TargetFramework;
    /// <summary>
    /// An explicit override wins, then the project's runtime options, then the process setting.
    /// </summary>
    [JsonIgnore]
    public bool RequiresUserInteraction => SettingsOverrides.RequiresUserInteraction ?? Project?.RuntimeOptions.RequiresUserInteraction ?? Process.RequiresUserInteraction;
    /// <summary>
    /// True only when user interaction is required and the job is not the Studio master job.
    /// </summary>
    [JsonIgnore]

    public bool AcquiresForeground => RequiresUserInteraction && !IsStudioMasterJob;
}
