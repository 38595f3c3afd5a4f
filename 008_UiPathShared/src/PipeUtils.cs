using System;

namespace UiPath.Shared
{
    public static class PipeUtils
    {
        /// <summary>
        /// A machine-wide pipe name.
        /// </summary>
        public static string GetPipeName(string name) => name;

        /// <summary>
        /// A pipe name of the current user, so that each user's processes have their own pipe, for
        /// example "UiPathUserServices_DOMAIN@user".
        /// </summary>
        public static string GetPipeNameForUser(string name)
        {
            var user = string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.UserName : $"{Environment.UserDomainName}\\{Environment.UserName}";
            return $"{name}_{user.Replace('\\', '@')}";
        }
    }
}
