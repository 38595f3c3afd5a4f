/*
 * Caches whether the target framework name starts with ".NETFramework"; a null name gives false.
 */
using System;

namespace UiPath.OpenTelemetry;

internal static class RuntimeChecker
{
    public static readonly bool IsNetFramework = AppContext.TargetFrameworkName?
        .StartsWith(".NETFramework", StringComparison.Ordinal) == true;
}
