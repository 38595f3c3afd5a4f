namespace UiPath.Portable.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Contains process related helpers.
    /// </summary>
    internal static class ProcessTools
    {
        private const int MacOSTruncatedProcessNameLength = 15;

        /// <summary>
        /// Also matches the first 15 characters, so a long name can match unrelated processes that
        /// share that prefix. A null name throws.
        /// </summary>
        public static List<Process> FindByName(string processName)
        {
            // On MacOS the process name might be truncated, therefore we need to compute a truncated version for it as well
            var truncatedProcessName = processName.Substring(0, Math.Min(processName.Length, MacOSTruncatedProcessNameLength));

            return Process.GetProcesses().Where(p => NameEquals(p, processName) || NameEquals(p, truncatedProcessName)).ToList();
        }

        private static bool NameEquals(Process process, string name)
        {
            try
            {
                return string.Equals(process.ProcessName, name, StringComparison.OrdinalIgnoreCase);
            }
            catch (InvalidOperationException)
            {
                // This can happen when accessing the ProcessName property of a SystemIdle process (PID=0)
                return false;
            }
        }
    }
}
