/*
 * Declares the operations for starting external programs. One awaited command run yields a number
 * and a string, and an awaited child-process launch yields a bool. Two immediate launches also
 * return a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IAppLauncherService
    {
        Task<(int, string)> ExecuteCommand(string fileName, string arguments = null, IEnumerable<(string Name, string Value)> env = null);

        Task<bool> LaunchAndWaitChildProcess(string fileName, string arguments = null, bool createNoWindow = true);

        bool LaunchApplication(string appName, string appPath, string arguments = null);

        bool LaunchProcess(string fileName, bool useShellExecute = true, string arguments = null);
    }
}
