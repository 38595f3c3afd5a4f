/*
 * Reads the Windows version through ntdll RtlGetVersion once, at type initialization, and caches
 * it as a display string. A non-success status throws Win32Exception, which surfaces when
 * OSVersion is first accessed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace UiPath.Service.Api;

internal sealed class Ntdll
{
    public static string OSVersion { get; } = GetOSVersionString();

    [DllImport("ntdll.dll", SetLastError = true)]
    private static extern uint RtlGetVersion(out OsVersionInfo versionInfo);

    private static string GetOSVersionString()
    {
        const uint StatusSuccess = 0;

        if (RtlGetVersion(out OsVersionInfo windowsVersion) != StatusSuccess)
            throw new Win32Exception();

        // example of csdVersion: Service Pack 1
        var version = new Version(windowsVersion.Major, windowsVersion.Minor, windowsVersion.Build);

        // With no service pack text, ".0" is appended, so e.g. version 10.0.19045 ends as
        // "...10.0.19045.0". With "Service Pack 1" the suffix becomes " Service Pack 1" instead.
        var csdVersion = ".0";

        if (!string.IsNullOrEmpty(windowsVersion.CSDVersion))
            csdVersion = " " + windowsVersion.CSDVersion;

        return $"{new OperatingSystem(windowsVersion.PlatformId, version)}{csdVersion}";
    }

    /// <summary>
    /// Sequential Unicode layout with a 128-char inline string, so the struct marshals as the
    /// native version-info buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct OsVersionInfo
    {
        public int OsVersionInfoSize;
        public int Major;
        public int Minor;
        public int Build;
        public PlatformID PlatformId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string CSDVersion;
    }
}
