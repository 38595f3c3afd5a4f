/*
 * Request to start a job from a package, carrying job arguments, an optional initiator and an
 * optional job id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using UiPath.Models;

namespace UiPath.Service.Api;

public sealed class StartPackageJobParameters : ClientProcessMessage
{
    public InstallPackageInfo InstallPackageInfo { get; }
    public string InputArguments { get; set; }
    public string InternalArguments { get; set; }
    /// <summary>
    /// Left out of the JSON when null, and written by enum name otherwise.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public JobSource? InitiatedBy { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public Guid? JobId { get; set; }
    public StartPackageJobParameters(InstallPackageInfo installPackageInfo)
    {
        InstallPackageInfo = installPackageInfo;
        // Takes the shared InstallPackageTimeout instead of the default message timeout.
        RequestTimeout = Api.Communication.Settings.InstallPackageTimeout;
    }
}
