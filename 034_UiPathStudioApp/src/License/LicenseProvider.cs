namespace UiPath.Studio.App.License;

/// <summary>
///     Provider of the license.
/// </summary>
// NOTE: Do not change the values of the members of the enum, as they are stored in the license file.
public enum LicenseProvider
{
    Undefined,

    External,

    Internal,

    Orchestrator
}
