/*
 * Message describing a robot status change; IsEqual tells whether two notifications differ in any
 * reported field.
 */
using Newtonsoft.Json;
using System;
using UiPath.Ipc;

namespace UiPath.Service.Api;

public sealed class RobotStatusChangedEventArgs : Message
{
    public RobotStatus Status { get; }
    public string LogInError { get; set; }
    /// <summary>
    /// Not written to JSON, so a deserialized copy has a null RobotKey, and IsEqual against the
    /// sender's copy can then return false.
    /// </summary>
    [JsonIgnore]
    public Guid? RobotKey { get; set; }
    public string RobotType { get; set; }
    public string EndpointProtectionVendor { get; set; }
    public string TenantName { get; set; }
    public bool HasUnattendedRuntimes { get; set; }
    public ServerErrorCode ServerErrorCode { get; set; }
    public bool ReSignInRequired { get; set; }
    public RobotStatusChangedEventArgs(RobotStatus status)
    {
        Status = status;
    }
    /// <summary>
    /// Returns false for null; strings compare ordinally with ==, so null and empty values count as
    /// different.
    /// </summary>
    public bool IsEqual(RobotStatusChangedEventArgs other) =>
        other is not null &&
        Status == other.Status &&
        LogInError == other.LogInError &&
        RobotKey == other.RobotKey &&
        RobotType == other.RobotType &&
        EndpointProtectionVendor == other.EndpointProtectionVendor &&
        TenantName == other.TenantName &&
        HasUnattendedRuntimes == other.HasUnattendedRuntimes &&
        ServerErrorCode == other.ServerErrorCode &&
        ReSignInRequired == other.ReSignInRequired;
}
