/*
 * Extends version info with install and runtime facts: legacy bundle presence, connection state,
 * command-line mode, base directory and user-mode install.
 */
using UiPath.Studio.Contracts.MVVM;

namespace UiPath.Studio.Contracts
{
    public interface IApplicationInfoService : IApplicationVersionInfo
    {
        bool HasStudioLegacyBundle { get; }
        bool IsStudioConnected { get; }
        bool IsCommandLine { get; }
        string BaseDirectory { get; }
        bool IsUserModeInstall { get; }
    }
}
