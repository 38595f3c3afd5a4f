/*
 * Holds the settings for compiling custom data types: assembly name, namespace, two hash strings
 * and a serialization version; the reference map is left out of JSON.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UiPath.StudioCommon.CustomEntities
{
    public record CustomDataTypesCompilerOptions
    {
        /// <summary>
        /// JsonProperty lets Json.NET read and write this internal property through its private
        /// setter; if the JSON has no Version, it stays 1.
        /// </summary>
        [JsonProperty] internal int Version { get; private set; } = 1;
        public string AssemblyName { get; init; }
        public string Namespace { get; init; }
        public string OriginalHash { get; set; }
        public string MetadataHash { get; init; }
        [JsonIgnore]
        public IReadOnlyDictionary<string, MetadataReference> AvailableReferences { get; init; }
    }
}
