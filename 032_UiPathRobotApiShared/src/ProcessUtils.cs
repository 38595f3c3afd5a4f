using System.Diagnostics;
using System.IO;

namespace UiPath.Robot.Api.Shared
{
    internal static class ProcessUtils
    {
        public static void Start(string fileName)
        {
            var startInfo = new ProcessStartInfo(fileName) { WorkingDirectory = Path.GetDirectoryName(fileName) };
            // Process.Start can return null when no new process starts, hence the null check.
            Process.Start(startInfo)?.Dispose();
        }
    }
}
