using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace UiPath.Robot.Api.Shared
{
    /// <summary>Who may open the robot's pipes (applied by the pipe transport on Windows only).</summary>
    public static class IOHelpers
    {
        /// <summary>Lets the current user read and write the pipe; with <paramref name="allowAdministrators"/> also administrators.</summary>
        public static void AllowCurrentUser(PipeSecurity security, bool allowAdministrators)
        {
            security.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.ReadWrite | PipeAccessRights.CreateNewInstance, AccessControlType.Allow));
            if (allowAdministrators)
                Allow(security, WellKnownSidType.BuiltinAdministratorsSid, PipeAccessRights.ReadWrite);
        }

        public static void Allow(PipeSecurity security, WellKnownSidType sid, PipeAccessRights rights) =>
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(sid, null), rights, AccessControlType.Allow));
    }
}
