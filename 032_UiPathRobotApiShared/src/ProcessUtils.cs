using System.Diagnostics;
using System.IO;

namespace UiPath.Robot.Api.Shared
{
    internal static class ProcessUtils
    {
        public static void Start(string fileName, bool waitToExit = false)
        {
            var startInfo = new ProcessStartInfo(fileName) { WorkingDirectory = Path.GetDirectoryName(fileName) };
            // Process.Start can return null when no new process starts, hence the null checks.
            using var process = Process.Start(startInfo);
            if (waitToExit)
            {
                process?.WaitForExit();
            }
        }
    }
}
