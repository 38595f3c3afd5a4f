namespace UiPath.ExtensionControl.Portable
{
    /// <summary>
    /// Exit codes of the extension setup program. The order matters: every code from Success to
    /// VersionMismatch counts as success (see RetCodeExtensions).
    /// </summary>
    public enum RetCode
    {
        Success = 0,
        SuccessWithRestart,
        NotInstalledInSomeProfiles,
        VersionMismatch,
        ShutdownNeeded,
        TargetNotInstalled,
        AdministratorRequired,
        AccessDenied,
    }
}
