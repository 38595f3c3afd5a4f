/*
 * Lowercase name strings for cloud services, kept as compile-time constants so they can be used in
 * attributes and switch cases.
 */
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Service.Api
{
    public static class UiPathCloudServiceNames
    {
        public const string Identity = "identity";
        public const string Orchestrator = "orchestrator";
        /// <summary>
        /// The StudioWeb constant holds "studio", not a lowercased form of its own name.
        /// </summary>
        public const string StudioWeb = "studio";
        public const string RoboticsOps = "roboticsops";
        public const string Apps = "apps";
        public const string SolutionsBuilder = "solutionsbuilder";
        public const string AutomationSolutions = "automationsolutions";
        public const string Connections = "connections";
        public const string Portal = "portal";
        public const string Elements = "elements";
    }
}
