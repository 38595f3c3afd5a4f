using System;

namespace UiPath.Studio.Governance.Models
{
    /// <summary>
    /// Names the category of a policy that a configuration class reads ("Analyzer", ...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GovernanceCategoryAttribute : Attribute
    {
        public GovernanceCategoryAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [Serializable]
    public sealed class ConfigMetadata
    {
        public ConfigMetadata(string version)
        {
            Version = version;
        }

        public string Version { get; set; }
    }

    /// <summary>
    /// The settings of one category of a governance policy, stamped with the version of its format.
    /// </summary>
    [Serializable]
    public abstract class GovernanceCategoryConfig
    {
        public ConfigMetadata Metadata { get; set; }
    }
}
