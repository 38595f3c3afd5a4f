/*
 * Calls Windows AllowSetForegroundWindow with -1, letting any process take the foreground. A
 * failure is only traced with the last Win32 error and is never thrown.
 */
#nullable enable
using System.ComponentModel;
using System.Runtime.InteropServices;

using UiPath.Shared;

namespace UiPath.Service.Api;

internal static class ForegroundHelper
{
    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool AllowSetForegroundWindow(int processId);

    public static void TryAllowAnyoneToSetForegroundWindow()
    {
        if (!AllowSetForegroundWindow(processId: -1))
            new Win32Exception().TraceWithEnvStackTrace("ForegroundHelper");
    }
}
