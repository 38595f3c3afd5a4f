/*
 * Finds a command's .exe in a folder, falling back to a same-named .dll, and builds start info
 * that runs an .exe directly or a .dll through dotnet.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using System;
using System.IO;

namespace UiPath.Studio.Shared.Utilities
{
    public static class CommandLineUtils
    {
        public static string GetExeOrPortableCommandLinePath(IFileSystem fs, string path, string command)
        {
            // For example, "tool" becomes "tool.exe", while "Tool.EXE" is kept because the check
            // ignores case.
            var exeName = command.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? command : $"{command}.exe";
            var exePath = Path.Combine(path, exeName);

            // Use the Portable version if the exe version is not available
            if (!fs.File.Exists(exePath))
                exePath = Path.ChangeExtension(exePath, ".dll");
            // Returns null when neither the .exe nor the .dll exists.
            if (!fs.File.Exists(exePath))
                return null;

            return exePath;
        }

        public static ProcessStartInfo GetDotnetStartInfo(string path, string args)
        {
            if (path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return new ProcessStartInfo(path, args);

            // The path is quoted so that a folder with spaces stays one argument to dotnet.
            return new ProcessStartInfo("dotnet", $@"""{path}"" {args}") {UseShellExecute = false};
        }
    }
}
