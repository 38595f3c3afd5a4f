/*
 * Holds one extension's status as a settable data object with value equality, and renders it as
 * JSON. Equals compares every property, and compares the install method and warning lists element
 * by element in order. The hash code mixes only four of those same properties, so statuses that
 * are equal always hash alike. Strings and lists start empty rather than null, so a fresh instance
 * can be compared and serialized at once.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.DriverExtensions
{
    public class ExtensionStatus
    {
        public bool IsInstalled { get; set; }
        public bool CanInstallExtension { get; set; }
        public bool CanUninstallExtension { get; set; }
        public string InstallCommand { get; set; } = "";
        public string UninstallCommand { get; set; } = "";
        public string InstallDisabledReason { get; set; } = "";
        public string UninstallDisabledReason { get; set; } = "";
        public bool NeedsAdminRights { get; set; }
        public bool CanBeUpgraded { get; set; }
        public List<InstallMethod> InstallMethods { get; set; } = new List<InstallMethod>();
        public List<Warning> Warnings { get; set; } = new List<Warning>();
        public string InstalledVersion { get; set; } = "";
        public List<string> ProductReferences { get; set; } = new List<string>();
        public string CleanupExtensionsForProductCommand { get; set; } = "";

        public override bool Equals(object obj)
        {
            // With no == overload on this type, this is a reference check, so comparing an
            // instance with itself returns at once.
            if (this == obj)
            {
                return true;
            }

            var other = obj as ExtensionStatus;

            return other != null
                && IsInstalled == other.IsInstalled
                && InstallCommand.Equals(other.InstallCommand)
                && UninstallCommand.Equals(other.UninstallCommand)

                && CanInstallExtension == other.CanInstallExtension
                && CanUninstallExtension == other.CanUninstallExtension
                && InstallDisabledReason.Equals(other.InstallDisabledReason)
                && UninstallDisabledReason.Equals(other.UninstallDisabledReason)

                && NeedsAdminRights == other.NeedsAdminRights
                && InstallMethods.SequenceEqual(other.InstallMethods)
                && Warnings.SequenceEqual(other.Warnings)
                && InstalledVersion.Equals(other.InstalledVersion)
                && CanBeUpgraded.Equals(other.CanBeUpgraded)
                && ProductReferences.SequenceEqual(other.ProductReferences)
                && CleanupExtensionsForProductCommand.Equals(other.CleanupExtensionsForProductCommand);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked multiply-by-31 mixing lets overflow wrap silently. Changing any of
                // these four properties after storing an instance in a hash set or as a dictionary
                // key makes it unfindable there.
                int hash = IsInstalled.GetHashCode();
                hash = hash * 31 + (InstallCommand?.GetHashCode() ?? 0);
                hash = hash * 31 + (UninstallCommand?.GetHashCode() ?? 0);
                hash = hash * 31 + (InstalledVersion?.GetHashCode() ?? 0);
                return hash;
            }
        }

        public override string ToString()
        {
            // Serializes the public properties; install method names are written as strings by
            // their converter.
            return JsonConvert.SerializeObject(this);
        }
    }
}
