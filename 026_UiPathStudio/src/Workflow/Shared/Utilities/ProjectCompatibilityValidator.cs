using System;
using System.Runtime.InteropServices;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class ProjectCompatibilityValidator
    {
        /// <summary>
        /// Checks whether the operating system out of the box supports the given target framework.
        /// </summary>
        public static bool IsProjectOSCompatible(TargetFramework? targetFramework, out Exception exception)
        {
            if (targetFramework is { } projectTargetFramework and not TargetFramework.Portable && RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                exception = new NotSupportedException($"Cannot interact with {projectTargetFramework} projects on Linux.");
                return false;
            }

            exception = null;
            return true;
        }
    }
}
