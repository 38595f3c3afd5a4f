/*
 * Holds the data that describes one job run: what to execute, its arguments, folder and
 * Orchestrator context, identity, and tracing ids. Several read-only properties are marked
 * JsonIgnore, so they are recomputed from other fields instead of being serialized.
 * CopyBaseProperties builds a job from another one. It calls CopyInheritedSettings for the context
 * shared with a root job, then copies the fields that describe what to run. The static helpers
 * turn argument values into compact JSON strings and parse them back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.NuGet;
using UiPath.Service.Api;
using UiPath.Service.Api.Configuration;
using UiPath.Service.Api.Debugger;
using UiPath.Service.Api.Profiler;
using UiPath.Shared;

namespace UiPath.Models;

public class BaseJobModel
{
    /// <summary>
    /// Every new model gets a fresh Guid. CopyInheritedSettings later replaces it with the root
    /// job's Id.
    /// </summary>
    public BaseJobModel()
    {
        //Would be better to be assigned by Orchestrator
        Id = Guid.NewGuid();
    }

    public JobSettingsOverrides SettingsOverrides { get; set; } = new JobSettingsOverrides();
    public MediaCaptureParameters MediaCaptureParameters { get; set; } = new MediaCaptureParameters();
    public string ProjectName { get; set; }
    public WorkflowFileInfo WorkflowFile { get; set; }
    public InstallPackagesResult InstallResult { get; set; }
    public string RootProjectDirectory { get; set; }
    public IDictionary<string, string> InputArguments { get; set; }
    public Guid? InputFile { get; set; }
    public IDictionary<string, string> InternalArguments { get; set; }
    public string FpsProperties { get; set; }
    public string EntryPointPath { get; set; }
    public bool SecureJob { get; set; }
    public DebugOptions DebugOptions { get; set; }
    public bool HighlightElements { get; set; }
    public OrchestratorSettings OrchestratorSettings { get; set; }
    public Guid Id { get; set; }
    public Guid ResumeInstanceId { get; set; }
    public int ResumeVersion { get; set; }
    public string TraceId { get; set; }
    public string ParentSpanId { get; set; }
    public JobProfilingOptions ProfilingOptions { get; set; }
    public RemoteControlOptions RemoteControlOptions { get; set; }
    public JobSettings Settings { get; set; }
    public RobotWorkflowProject Project { get; set; }
    public string StudioEndpointName { get; set; }
    public long? FolderId { get; set; }
    public string FolderPath { get; set; }
    public Guid FolderKey { get; set; }
    public string FolderKeyPath { get; set; }
    public JobSource? InitiatedBy { get; set; }
    [JsonIgnore]
    public bool Debug => DebugOptions != null;
    public RobotParameters RobotParameters { get; set; }
    public JobTelemetryInfo TelemetryInfo { get; set; }
    [JsonIgnore]
    public bool ResumeSuspended => ResumeInstanceId != Guid.Empty;
    [JsonIgnore]
    public string LoggingVersion => Project?.ProjectVersion ?? WorkflowFile.PackageVersion;
    [JsonIgnore]
    public TargetSession TargetSession => SettingsOverrides.PipOverrides.ToTargetSession(Project?.RuntimeOptions);
    [JsonIgnore]
    public bool ConnectedToCloud => !string.IsNullOrEmpty(OrchestratorSettings?.CloudUrl);
    public UserDetails UserDetails { get; set; }
    /// <summary>
    /// Inherited settings are copied first, then the job-specific fields. Apart from
    /// SettingsOverrides, the reference values are shared with the source, not cloned.
    /// </summary>
    public void CopyBaseProperties(BaseJobModel toCopy)
    {
        CopyInheritedSettings(toCopy);
        ProjectName = toCopy.ProjectName;
        WorkflowFile = toCopy.WorkflowFile;
        InstallResult = toCopy.InstallResult;
        RootProjectDirectory = toCopy.RootProjectDirectory;
        InputArguments = toCopy.InputArguments;
        InputFile = toCopy.InputFile;
        InternalArguments = toCopy.InternalArguments;
        FpsProperties = toCopy.FpsProperties;
        EntryPointPath = toCopy.EntryPointPath;
        SecureJob = toCopy.SecureJob;
        DebugOptions = toCopy.DebugOptions;
        // The with expression gives this model its own overrides record, so replacing a property
        // on one model's overrides leaves the other model's untouched.
        SettingsOverrides = toCopy.SettingsOverrides with { };
        ResumeInstanceId = toCopy.ResumeInstanceId;
        ResumeVersion = toCopy.ResumeVersion;
        RemoteControlOptions = toCopy.RemoteControlOptions;
        Project = toCopy.Project;
        MediaCaptureParameters = toCopy.MediaCaptureParameters;
    }

    /// <summary>
    /// Copies the identity and context a derived job keeps from its root: telemetry, robot,
    /// endpoint, folder, settings, Id, user and tracing ids.
    /// </summary>
    public void CopyInheritedSettings(BaseJobModel rootJobModel)
    {
        // TelemetryInfo may be null. When it is set, it is copied as a separate record.
        TelemetryInfo = rootJobModel.TelemetryInfo is null ? null : rootJobModel.TelemetryInfo with { };
        // Unlike TelemetryInfo, this is not null-checked, so the root's RobotParameters must be
        // set before this call.
        RobotParameters = rootJobModel.RobotParameters with { };
        StudioEndpointName = rootJobModel.StudioEndpointName;
        OrchestratorSettings = rootJobModel.OrchestratorSettings;
        HighlightElements = rootJobModel.HighlightElements;
        FolderId = rootJobModel.FolderId;
        FolderPath = rootJobModel.FolderPath;
        FolderKey = rootJobModel.FolderKey;
        FolderKeyPath = rootJobModel.FolderKeyPath;
        Settings = rootJobModel.Settings;
        InitiatedBy = rootJobModel.InitiatedBy;
        ProfilingOptions = rootJobModel.ProfilingOptions;
        // The derived job takes the root's Id, so both models report the same job id.
        Id = rootJobModel.Id;
        UserDetails = rootJobModel.UserDetails;
        TraceId = rootJobModel.TraceId;
        ParentSpanId = rootJobModel.ParentSpanId;
    }

    /// <summary>
    /// Each value becomes compact JSON. A null becomes the text "null", and a JToken is written as
    /// it is. For example, 5 gives "5", "abc" gives "\"abc\"" and null gives "null". A null
    /// dictionary returns null.
    /// </summary>
    public static Dictionary<string, string> SerializeArgumentValues(IDictionary<string, object> inputArguments)
    {
        if (inputArguments is null) return null;
        return inputArguments.ToDictionary(inputArgument => inputArgument.Key,
            inputArgument => inputArgument.Value is null ? "null" : inputArgument.Value is JToken ? ((JToken)inputArgument.Value).ToString(Formatting.None) : JToken.FromObject(inputArgument.Value).ToString(Formatting.None));
    }

    /// <summary>
    /// Parses each stored JSON string back into an object through JsonParser, keeping the keys. A
    /// null dictionary returns null.
    /// </summary>
    public static Dictionary<string, object> DeserializeArgumentValues(IDictionary<string, string> inputArguments)
    {
        if (inputArguments is null) return null;
        return inputArguments.ToDictionary(x => x.Key, x => JsonParser.DeserializeObject<object>(x.Value));
    }
}
