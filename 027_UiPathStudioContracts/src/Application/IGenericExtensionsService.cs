/*
 * Declares asynchronous launchers for PowerShell setup scripts and executables, each taking a name
 * and a location plus optional arguments.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Application
{
    public interface IGenericExtensionsService
    {
        Task<bool> LaunchPowerShellSetupScript(string scriptName, string scriptDir, string arguments = null, string telemetryEventKey = null);
        Task<bool> LaunchExecutableAsync(string appName, string appPath, string arguments = null, bool showResultDialog = true, string telemetryEventKey = null);
        Task<bool> LaunchExecutableWithElevatedPrivilegesAsync(string appName, string appPath, string arguments = null);
        /// <summary>
        /// Unlike the other launchers, this one returns a string result instead of a success flag.
        /// </summary>
        Task<string> LaunchExecutableReturnResultAsync(string appName, string appPath, string arguments = null);
    }
}
