/*
 * Captures the domain-qualified current user name and the process id once, when the type is first
 * used.
 */
using System;

namespace UiPath.Robot.Api.Shared
{
    internal static class EnvironmentUtils
    {
        /// <summary>
        /// The signed-in user as "DOMAIN\user".
        /// </summary>
        public static string CurrentUserName { get; } = Environment.UserDomainName + "\\" + Environment.UserName;

        public static int CurrentProcessId { get; } = Environment.ProcessId;
    }
}
