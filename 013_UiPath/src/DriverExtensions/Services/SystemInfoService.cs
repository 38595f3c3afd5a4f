/*
 * Answers two privilege questions: whether the current process has admin rights, and whether the
 * user belongs to an administrators group. Each answer is computed once on first access and then
 * cached. The Windows path inspects the current Windows identity, and the Unix path reads the
 * effective user ID and the group list through libc. IsOSX is fixed to false, so the Windows
 * checks are the ones that run, and any exception in them yields false.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using UiPath.DriverExtensions.Services.Interfaces;

namespace UiPath.DriverExtensions.Services
{
    internal sealed class SystemInfoService : ISystemInfoService
    {
        private readonly Lazy<bool> _isRunningWithAdminRights;
        private readonly Lazy<bool> _isUserInAdministratorsGroup;

        public SystemInfoService()
        {
            // Lazy defers each check until its first read and reuses the answer afterwards, so a
            // privilege change later in the process lifetime is not seen.
            _isRunningWithAdminRights = new Lazy<bool>(GetIsProcessRunningWithAdminRights);
            _isUserInAdministratorsGroup = new Lazy<bool>(GetIsUserInAdministratorsGroup);
        }

        public bool IsCurrentProcessRunningWithAdminRights => _isRunningWithAdminRights.Value;

        public bool IsUserInAdministratorsGroup => _isUserInAdministratorsGroup.Value;

        public bool IsOSX => false;

        private bool GetIsProcessRunningWithAdminRights()
        {
            if (IsOSX)
            {
                return UnixProcessInfo.IsEffectiveUserRoot;
            }

            try
            {
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    var principal = new WindowsPrincipal(identity);
                    // IsInRole tests the process token, so under UAC an administrator whose
                    // process is not elevated gets false here.
                    return principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool GetIsUserInAdministratorsGroup()
        {
            if (IsOSX)
            {
                return UnixProcessInfo.IsUserInAdminGroup;
            }

            try
            {
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    var siBuiltinAdministrator = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    // Any claim type counts; only the claim value has to equal the built-in
                    // Administrators SID string.
                    return identity.HasClaim(c => c.Value == siBuiltinAdministrator.ToString());
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    internal static class UnixProcessInfo
    {
        private const string AdminGroupName = "admin";

        /// <summary>
        /// A null ID from a failed call compares unequal to 0, so a failure reads as not root.
        /// </summary>
        public static bool IsEffectiveUserRoot => TryGetEffectiveUserId() == 0;

        public static bool IsUserInAdminGroup => IsUserInGroup(AdminGroupName);

        [DllImport("libc")]
        private static extern uint geteuid();

        [DllImport("libc")]
        private static extern uint getuid();

        [DllImport("libc")]
        private static extern uint getgid();

        [DllImport("libc", CharSet = CharSet.Ansi)]
        private static extern IntPtr getgrnam(string name);

        [DllImport("libc")]
        private static extern int getgroups(int groupIdSetSize, [Out] uint[] groupIds);

        /// <summary>
        /// Mirrors the POSIX struct group field order: name pointer, password pointer, group ID,
        /// then the member list pointer.
        /// </summary>
        private struct Group
        {
            public IntPtr Name;
            public IntPtr Password;
            public uint GroupId;
            public IntPtr Members;
        }

        /// <summary>
        /// A libc call throws if the library or symbol cannot be loaded, and the catch turns that
        /// into null.
        /// </summary>
        public static uint? TryGetEffectiveUserId()
        {
            try
            {
                return geteuid();
            }
            catch
            {
                return null;
            }
        }

        public static uint? TryGetUserId()
        {
            try
            {
                return getuid();
            }
            catch
            {
                return null;
            }
        }

        public static uint? TryGetGroupId()
        {
            try
            {
                return getgid();
            }
            catch
            {
                return null;
            }
        }

        private static bool IsUserInGroup(string groupName)
        {
            try
            {
                var groupId = TryGetGroupIdByName(groupName);
                return groupId.HasValue && ProcessBelongsToGroup(groupId.Value);
            }
            catch
            {
                return false;
            }
        }

        private static uint? TryGetGroupIdByName(string groupName)
        {
            var groupInfoPtr = getgrnam(groupName);
            if (groupInfoPtr == IntPtr.Zero)
            {
                return null;
            }

            var groupInfo = Marshal.PtrToStructure<Group>(groupInfoPtr);
            return groupInfo.GroupId;
        }

        private static bool ProcessBelongsToGroup(uint groupId)
        {
            // A size of 0 asks getgroups only for the number of supplementary groups, without
            // filling the array.
            var groupCount = getgroups(0, Array.Empty<uint>());
            if (groupCount <= 0)
            {
                return false;
            }

            var groupIds = new uint[groupCount];
            // The loop trusts the second call's count, so a -1 failure skips the loop and returns
            // false.
            groupCount = getgroups(groupIds.Length, groupIds);
            for (var i = 0; i < groupCount; i++)
            {
                if (groupIds[i] == groupId)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
