/*
 * Ends a process. It does nothing if the process has exited, asks a responding process to close
 * its main window, and kills one that is not responding. Exceptions are traced and swallowed.
 */
using System;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared
{
    public static class IProcessExtensions
    {
        public static void CloseOrKill(this IProcess proc)
        {
            try
            {
                if (proc.HasExited)
                    return;

                if (proc.Responding)
                    proc.CloseMainWindow();
                else
                    proc.Kill();
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }
    }
}
