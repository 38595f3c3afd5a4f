/*
 * Defines the fixed names of the performance logs, each built by appending ".PerformanceLog" to a
 * base name; for example, Init is "ProcessStartup.PerformanceLog".
 */
namespace UiPath.Studio
{
    public static class PerformanceLogConstants
    {
        private static string Format(string baseName)
        {
            return baseName + TelemetrySuffix;
        }

        /// <summary>
        /// Static fields initialize in textual order, so this suffix must stay above the names that
        /// use it; otherwise Format would see null and each name would lack the suffix.
        /// </summary>
        private static readonly string TelemetrySuffix = ".PerformanceLog";

        public static readonly string Init = Format("ProcessStartup");
        public static readonly string Startup = Format("Startup");
        public static readonly string Open = Format("ProcessOpenProject");
        public static readonly string OpenDesigner = Format("ProcessOpenDocument");
        public static readonly string ProjectOpen = Format("OpenProject");
        public static readonly string DocumentOpen = Format("OpenDocument");
        public static readonly string InstallPackage = Format("InstallPackage");
        public static readonly string Execute = Format("Execute");
        public static readonly string Publish = Format("Publish");
        public static readonly string Build = Format("Build");
        public static readonly string JitCompilation = Format("JitCompilation");
    }
}
