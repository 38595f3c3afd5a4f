using System;
using System.Runtime.InteropServices;

namespace UiPath.OpenTelemetry;

public class TelemetryEnvironmentInfo
{
    /// <summary>
    /// Unhashed variant, kept internal so raw names stay within the assembly.
    /// </summary>
    internal static TelemetryEnvironmentInfo InstancePlainText { get; } = new(false);

    public static TelemetryEnvironmentInfo Instance { get; } = new(true);

    /// <summary>
    /// WARNING: This will calculate an SHA256 over both the username and computer name!<br/>
    /// That means that username and computer names may not be revealed again by the telemetry logs.
    /// </summary>
    public string UserName { get; }

    /// <summary>
    /// WARNING: This will calculate an SHA256 over both the username and computer name!<br/>
    /// That means that username and computer names may not be revealed again by the telemetry logs.
    /// </summary>
    public string MachineName { get; }

    public string OSVersion { get; }

    private TelemetryEnvironmentInfo(bool hashOutPII)
    {
        // Environment.UserName is not expected to be empty, so HashOut returns a hash here and the
        // null-forgiving operator holds.
        UserName = hashOutPII
            ? HashOutHelper.HashOut(Environment.UserName)!
            : Environment.UserName;
        MachineName = hashOutPII
            ? HashOutHelper.HashOut(Environment.MachineName)!
            : Environment.MachineName;

        OSVersion = GetOsVersion();
    }

    private static string GetOsVersion()
    {
        var osVersion = Environment.OSVersion.ToString();
        // Off .NET Framework the runtime value is used as is; the native call below runs only on
        // .NET Framework.
        if (!RuntimeChecker.IsNetFramework) return osVersion;

        try
        {
            // A zero status means success; on any other status or exception the Environment value
            // stays.
            if (RtlGetVersion(out var osVersionInfo) == 0)
            {
                osVersion = osVersionInfo.ToString();
            }
        }
        catch
        {
            // ignored
        }

        return osVersion;
    }

    [DllImport("ntdll.dll", SetLastError = true)]
    private static extern uint RtlGetVersion(out OsVersionInfo versionInformation);

    /// <summary>
    /// Sequential layout must mirror the native struct: five 32-bit fields then a 128-character
    /// Unicode buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct OsVersionInfo
    {
        // The order of these fields matter!
        private readonly int _osVersionInfoSize;
        internal readonly int _majorVersion;
        internal readonly int _minorVersion;
        private readonly int _buildNumber;
        private readonly PlatformID _platformId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        private readonly string _cSDVersion;

        public override string ToString()
        {
            Version dotNetFormatVersion = new(_majorVersion, _minorVersion, _buildNumber);
            // Without a service-pack string ".0" is appended so the text keeps four version parts,
            // for example "Microsoft Windows NT 10.0.19045.0".
            string? csdVersionSuffix = ".0";
            if (!string.IsNullOrEmpty(_cSDVersion))
            {
                csdVersionSuffix = " " + _cSDVersion;
            }

            return $"{new OperatingSystem(_platformId, dotNetFormatVersion)}{csdVersionSuffix}";
        }
    }
}
