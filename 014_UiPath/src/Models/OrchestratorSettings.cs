/*
 * Carries the Orchestrator connection and folder context for a job, and turns it into the HTTP
 * headers sent with requests. GetHeaders builds a new dictionary on each call: a folder header (id
 * preferred over path), the job key when set, the machine id, and the user agent when one is
 * known. Empty gives an instance whose four name and URL strings are empty rather than null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using UiPath.Activities.Contracts;
using UiPath.Shared;
using UiPath.Shared.RequestHandling;

namespace UiPath.Models;

public sealed class OrchestratorSettings : IOrchestratorSettings
{
    public string ProcessName { get; set; }
    public long? FolderId { get; set; }
    public string FolderPath { get; set; }
    public string CloudUrl { get; set; }
    public string ConfigurationUrl { get; set; }
    public string QueuesUrl { get; set; }
    public string MonitoringUrl { get; set; }
    public string TenantName { get; set; }
    public string TenantId { get; set; }
    // ReSharper disable once InconsistentNaming
    public string TenantKey { get; set; }
    public string OrganizationId { get; set; }
    public string OrchestratorInstallationId { get; set; }
    public bool RuntimeGovernanceEnabled { get; set; }
    public long MachineId { get; set; }
    public IReadOnlyDictionary<string, string> ExtendedSettings { get; set; }
    /// <summary>
    /// JsonProperty makes this internal property take part in JSON serialization even though it is
    /// not public.
    /// </summary>
    [JsonProperty]
    internal Guid OrchestratorJobId { get; set; }
    public IReadOnlyDictionary<string, string> GetHeaders()
    {
        var headers = new Dictionary<string, string>();
        // Only one folder header is sent. The id takes priority, and the path is used only when
        // there is no id.
        if (FolderId != null)
        {
            headers.Add("X-UIPATH-OrganizationUnitId", FolderId.ToString());
        }
        else if (!FolderPath.IsNullOrEmpty())
        {
            // The path is encoded as UTF-16LE bytes in Base64. For example, "A" gives bytes 41 00,
            // which encode to "QQA=".
            headers.Add("X-UIPATH-FolderPath-Encoded", Convert.ToBase64String(Encoding.Unicode.GetBytes(FolderPath)));
        }

        if (OrchestratorJobId != Guid.Empty)
        {
            // The "D" format gives 32 hex digits with hyphens, which is then upper-cased. An empty
            // Guid sends no header.
            headers.Add("X-UIPATH-JobKey", OrchestratorJobId.ToString("D").ToUpperInvariant());
        }
        // Always added, including when MachineId is left at 0.
        headers.Add("X-UIPATH-MachineId", MachineId.ToString());
        if (UserAgentHandler.UserAgent != null)
        {
            headers.Add("User-Agent", UserAgentHandler.UserAgent);
        }
        return headers;
    }

    /// <summary>
    /// Only these four strings are set to empty. Every other property keeps its default.
    /// </summary>
    public static OrchestratorSettings Empty() => new OrchestratorSettings { ConfigurationUrl = "", MonitoringUrl = "", ProcessName = "", QueuesUrl = "" };
}
