namespace UiPath.Robot.Api.Shared
{
    /// <summary>Names of the robot's named objects (mutexes, events), one set per user.</summary>
    public static class NamedObjectsUtils
    {
        /// <summary>Whether the robot's named objects live in another scope than the default one; this build has only the default scope.</summary>
        public static bool IsAlternateScope => false;

        /// <summary>The name of a named object of the current user, for example "UiPathServiceUserHost_DOMAIN@user".</summary>
        public static string GetUserNamedObject(this string name)
        {
            var user = string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.UserName : $"{Environment.UserDomainName}\\{Environment.UserName}";
            return $"{name}_{user.Replace('\\', '@')}";
        }
    }
}
