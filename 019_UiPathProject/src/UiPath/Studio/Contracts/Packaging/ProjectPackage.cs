/*
 * Describes a package that a project depends on: its id, its version, the assemblies it supplies
 * and how strictly its version is bound at run time. A version written in brackets is stored
 * without them and marked Strict, and ToPackage puts the brackets back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.NuGet;

namespace UiPath.Studio.Contracts.Packaging
{
    [Serializable]
    public sealed class ProjectPackage
    {
        public bool IsValid { get; set; } = true;
        public ProjectPackage(string id, string version, IReadOnlyCollection<string>? assemblies, RuntimeBehavior runtimeBehavior = RuntimeBehavior.None)
        {
            Id = id;
            // ParseVersion returns null for a null version, so a null version throws here. An
            // explicit behavior other than None overrides the parsed one.
            Version = ParseVersion(version, out var parsedBehavior) ?? throw new ArgumentNullException(nameof(version));
            RuntimeBehavior = runtimeBehavior == RuntimeBehavior.None ? parsedBehavior : runtimeBehavior;
            Assemblies = assemblies?.ToList() ?? new List<string>(0);
        }

        public ProjectPackage(string id, string version, RuntimeBehavior runtimeBehavior = RuntimeBehavior.None) : this(id, version, null, runtimeBehavior)
        {
        }

        /// <summary>
        /// Copy constructor. The version being copied is already bare, so the copied
        /// RuntimeBehavior is what keeps the copy Strict. Passing a null other throws, because its
        /// version is then null.
        /// </summary>
        public ProjectPackage(ProjectPackage? other) : this(other?.Id, other?.Version, other?.Assemblies, other?.RuntimeBehavior ?? RuntimeBehavior.None)
        {
            FullPath = other?.FullPath;
        }

        /// <summary>
        /// A null assemblies argument keeps the assemblies copied from other.
        /// </summary>
        public ProjectPackage(ProjectPackage? other, IEnumerable<string>? assemblies) : this(other)
        {
            var assembliesList = assemblies?.ToList();
            Assemblies = assembliesList ?? Assemblies;
        }

        /// <summary>
        /// Leaves every property unset, so Assemblies is null here, unlike in the other
        /// constructors.
        /// </summary>
        public ProjectPackage()
        {
        }


        public Package ToPackage()
        {
            // For example, Version 1.2.0 gives "[1.2.0]" under Strict and "1.2.0" under any other
            // behavior.
            var version = RuntimeBehavior == RuntimeBehavior.Strict ? $"[{Version}]" : Version;
            return new Package(Id, version);
        }

        public string Id { get; set; }

        public string Version { get; set; }

        public IReadOnlyCollection<string> Assemblies { get; set; }

        public RuntimeBehavior RuntimeBehavior { get; set; }

        public bool? InstallIfMissing { get; set; }

        public string FullPath { get; set; }

        private string ParseVersion(string version, out RuntimeBehavior parsedBehavior)
        {
            // Only a leading bracket counts, and Trim strips brackets at both ends, so "[1.0]"
            // becomes "1.0". Any other value, null included, maps to LowestApplicable.
            if (version?.StartsWith("[") == true)
            {
                parsedBehavior = RuntimeBehavior.Strict;
                return version.Trim('[', ']');
            }

            parsedBehavior = RuntimeBehavior.LowestApplicable;
            return version;
        }
    }
}
