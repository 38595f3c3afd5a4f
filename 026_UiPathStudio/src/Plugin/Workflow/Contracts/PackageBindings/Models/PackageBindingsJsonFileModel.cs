/*
 * Wraps package bindings JSON: only BindingsData is serialized, and the interface's resources and
 * the version are read through it, so it must be set before they are used.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Interfaces;

namespace UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Models
{
    public sealed class PackageBindingsJsonFileModel : IPackageBindingsJsonFileModel
    {
        [JsonConstructor]
        public PackageBindingsJsonFileModel()
        {
        }

        [JsonProperty]
        public InternalPackageBindingsJsonFileData BindingsData { get; set; }

        [JsonIgnore]
        IReadOnlyCollection<IPackageBindingsJsonModel> IPackageBindingsJsonFileModel.Resources => BindingsData.Resources;

        [JsonIgnore]
        public Version Version => BindingsData.Version;

        /// <summary>
        /// Serializes the inner data rather than this wrapper, so the output has no BindingsData
        /// level.
        /// </summary>
        public string ToJson() => JsonProjectParser.SerializeObject(BindingsData);
    }
}
