/*
 * Turns on the Windows redirection-trust process mitigation for the current process.
 * TryEnableWithLogging is the entry point: it skips everything when the opt-out environment
 * variable is set, otherwise calls TryEnable in enforce-only mode and traces the outcome.
 * TryEnable builds the flag word, passes it to the native call, and returns false when Windows
 * reports the policy as unknown or unsupported.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace UiPath.Shared;

[SupportedOSPlatform("windows")]
public static class RedirectionGuard
{
    public const string AllowUntrustedPathRedirectionEnvVar = "UIPATH_ALLOW_UNTRUSTED_PATH_REDIRECTION";

    private const int ERROR_INVALID_PARAMETER = 87; // 0x57
    private const int ERROR_NOT_SUPPORTED = 50;     // 0x32

    private const uint EnforceRedirectionTrust = 0x1;
    private const uint AuditRedirectionTrust = 0x2;

    /// <summary>
    /// The native call receives only each member's position, so this order must match the Windows
    /// enumeration; inserting or reordering members would select a different policy.
    /// </summary>
    private enum PROCESS_MITIGATION_POLICY
    {
        ProcessDEPPolicy,
        ProcessASLRPolicy,
        ProcessDynamicCodePolicy,
        ProcessStrictHandleCheckPolicy,
        ProcessSystemCallDisablePolicy,
        ProcessMitigationOptionsMask,
        ProcessExtensionPointDisablePolicy,
        ProcessControlFlowGuardPolicy,
        ProcessSignaturePolicy,
        ProcessFontDisablePolicy,
        ProcessImageLoadPolicy,
        ProcessSystemCallFilterPolicy,
        ProcessPayloadRestrictionPolicy,
        ProcessChildProcessPolicy,
        ProcessSideChannelIsolationPolicy,
        ProcessUserShadowStackPolicy,
        ProcessRedirectionTrustPolicy
    }

    /// <summary>
    /// Mirrors the native policy struct, a single 32-bit flags word, so its marshaled size is 4
    /// bytes and is passed as dwLength.
    /// </summary>
    private struct PROCESS_MITIGATION_REDIRECTION_TRUST_POLICY
    {
        public uint Flags;
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool SetProcessMitigationPolicy(PROCESS_MITIGATION_POLICY MitigationPolicy, ref PROCESS_MITIGATION_REDIRECTION_TRUST_POLICY lpBuffer, nuint dwLength);

    public static void TryEnableWithLogging()
    {
        if (Deployment.IsEnvVarSet(Environment.GetEnvironmentVariable(AllowUntrustedPathRedirectionEnvVar)))
        {
            Trace.TraceInformation("RedirectionGuard skipped: UIPATH_ALLOW_UNTRUSTED_PATH_REDIRECTION is set.");
            return;
        }

        try
        {
            if (TryEnable(enforce: true, audit: false))
            {
                Trace.TraceInformation("RedirectionGuard enabled.");
            }
            else
            {
                Trace.TraceWarning("RedirectionGuard not supported by Windows build.");
            }
        }
        catch (Exception e)
        {
            // Catching here means a Win32Exception from TryEnable is traced instead of stopping
            // the caller.
            e.Trace("Failed to enable RedirectionGuard");
        }
    }

    public static bool TryEnable(bool enforce = true, bool audit = false)
    {
        // With enforce and audit both false, Flags stays 0 and the call is still made with neither
        // bit set.
        var policy = new PROCESS_MITIGATION_REDIRECTION_TRUST_POLICY();
        if (enforce)
        {
            policy.Flags |= EnforceRedirectionTrust;
        }
        if (audit)
        {
            policy.Flags |= AuditRedirectionTrust;
        }

        if (SetProcessMitigationPolicy(PROCESS_MITIGATION_POLICY.ProcessRedirectionTrustPolicy, ref policy, (nuint)Marshal.SizeOf<PROCESS_MITIGATION_REDIRECTION_TRUST_POLICY>()))
        {
            return true;
        }

        // This read relies on SetLastError = true on the import.
        var err = Marshal.GetLastWin32Error();
        // These two codes are treated as "not available on this Windows build"; any other failure
        // code throws.
        if (err is ERROR_INVALID_PARAMETER or ERROR_NOT_SUPPORTED) // Unsupported on this OS / not configurable
        {
            return false;
        }

        throw new Win32Exception(err);
    }
}
