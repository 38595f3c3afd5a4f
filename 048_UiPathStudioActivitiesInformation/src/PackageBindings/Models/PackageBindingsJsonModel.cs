using System;
using System.Collections.Generic;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Interfaces;

namespace UiPath.Studio.ActivitiesInformation.PackageBindings.Models
{
    /// <summary>One resource of the bindings file and the activity that binds it.</summary>
    public class PackageBindingsJsonModel : IPackageBindingsJsonModel
    {
        public string Resource { get; set; }

        public string Key { get; set; }

        public string Id { get; set; }

        public string Description { get; set; }

        public string ActivityId { get; set; }

        public string ActivityDisplayName { get; set; }

        public Dictionary<string, PackageBindingsPropertiesJsonModel> Value { get; set; } = new();

        public Dictionary<string, string> Metadata { get; set; } = new();

        /// <summary>Two bindings of the same kind of resource and the same key bind the same resource.</summary>
        public string GetUniqueId() => $"{Resource}.{Key}";
    }

    /// <summary>A property of a bound resource and the value the workflow gives it.</summary>
    public class PackageBindingsPropertiesJsonModel
    {
        public string DefaultValue { get; set; }

        public bool IsExpression { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string MappedPropertyName { get; set; }
    }

    /// <summary>What the bindings file holds.</summary>
    public class InternalPackageBindingsJsonFileData
    {
        public static readonly Version CurrentVersion = new Version(2, 0);

        public Version Version { get; set; } = CurrentVersion;

        public List<PackageBindingsJsonModel> Resources { get; set; } = new();
    }
}
