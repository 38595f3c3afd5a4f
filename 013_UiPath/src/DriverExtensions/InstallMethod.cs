/*
 * Describes one way an extension can be installed: its localized text, install state, commands,
 * and the reasons install or uninstall may be disabled. It is a settable data object with value
 * equality. Name is read from JSON through a tolerant converter, and ToString renders the whole
 * object back to JSON.
 */
using Newtonsoft.Json;

namespace UiPath.DriverExtensions
{
    public class InstallMethod
    {
        /// <summary>
        /// Unknown or undefined names in incoming JSON become None instead of failing
        /// deserialization, and names are written out as strings.
        /// </summary>
        [JsonConverter(typeof(TolerantInstallMethodNameConverter))]
        public InstallMethodName Name { get; set; } = InstallMethodName.Default;
        public string LocalizedName { get; set; } = "";
        public string LocalizedDescription { get; set; } = "";
        public bool IsInstalled { get; set; }
        public string InstallCommand { get; set; } = "";
        public string InstallDisabledReason { get; set; } = "";
        public string UninstallCommand { get; set; } = "";
        public string UninstallDisabledReason { get; set; } = "";

        public bool CanInstall { get; set; }
        public bool CanUninstall { get; set; }
        public bool NeedsAdminRights { get; set; }


        /// <summary>
        /// Compares every property by value. The hash code is derived from the name and the
        /// commands, so equal methods match in hash-based collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            var other = obj as InstallMethod;

            // String comparisons use the == operator, so null strings compare without throwing.
            return other != null
                && other.Name == Name
                && other.LocalizedName == LocalizedName
                && other.LocalizedDescription == LocalizedDescription
                && other.IsInstalled == IsInstalled
                && other.InstallCommand == InstallCommand
                && other.UninstallCommand == UninstallCommand

                && other.CanInstall == CanInstall
                && other.CanUninstall == CanUninstall
                && other.InstallDisabledReason == InstallDisabledReason
                && other.UninstallDisabledReason == UninstallDisabledReason
                && other.NeedsAdminRights == NeedsAdminRights;
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked arithmetic lets the multiply-by-31 mix wrap on overflow, and a null
                // command contributes 0.
                int hash = Name.GetHashCode();
                hash = hash * 31 + (InstallCommand?.GetHashCode() ?? 0);
                hash = hash * 31 + (UninstallCommand?.GetHashCode() ?? 0);
                return hash;
            }
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
