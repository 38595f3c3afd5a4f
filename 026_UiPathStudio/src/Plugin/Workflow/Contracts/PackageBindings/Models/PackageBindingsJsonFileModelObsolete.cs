/*
 * Older-format counterpart of the bindings file wrapper: data and constructor stay internal, only
 * the version is exposed, and ToJson serializes the inner data rather than the wrapper.
 */
using System;
using Newtonsoft.Json;
using UiPath.Shared;

namespace UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Models
{
    public sealed class PackageBindingsJsonFileModelObsolete
    {
        [JsonConstructor]
        internal PackageBindingsJsonFileModelObsolete()
        {
        }

        [JsonProperty]
        internal InternalPackageBindingsJsonFileDataObsolete BindingsData { get; set; }

        [JsonIgnore]
        public Version Version => BindingsData.Version;

        public string ToJson() => JsonProjectParser.SerializeObject(BindingsData);
    }
}
