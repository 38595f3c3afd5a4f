/*
 * Process descriptions from the service: ProcessData is an immutable value identified by Key
 * alone, so equality, hashing and the operators ignore all other fields, and
 * LocalProcessInformation pairs one ProcessData with its installation state.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Shared;

namespace UiPath.Service.Api
{
    public readonly struct ProcessData : IEquatable<ProcessData>
    {
        public string Key { get; }
        public string Name { get; }
        public string Version { get; }
        public string PackageName { get; }
        public string FolderName { get; }
        public string FolderPath { get; }
        public string Description { get; }
        public string InputArguments { get; }
        public string InternalArguments { get; }
        /// <summary>
        /// Excluded from Json.NET serialization, so JSON written from this struct never contains
        /// AutoStart.
        /// </summary>
        [JsonIgnore]
        public bool AutoStart { get; }
        public bool AlwaysRunning { get; }
        public TargetFramework TargetFramework { get; }
        public JObject ExtendedMetadata { get; }
        public bool HiddenForAttendedUser { get; }
        public long? FolderId { get; }
        public bool IsFromPersonalWorkspace { get; }

        /// <summary>
        /// Two entries with the same Key but different versions or folders compare equal, so sets
        /// and dictionary keys treat them as duplicates.
        /// </summary>
        public bool Equals(ProcessData other)
        {
            return Key == other.Key;
        }

        public override bool Equals(object obj)
        {
            return obj is ProcessData other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Key must be non-null here; a default(ProcessData) has a null Key, and hashing it
            // throws NullReferenceException.
            return Key.GetHashCode();
        }

        public static bool operator ==(ProcessData left, ProcessData right) => left.Equals(right);
        public static bool operator !=(ProcessData left, ProcessData right) => !left.Equals(right);

        /// <summary>
        /// The parameter order differs from the property order: key comes fourth, after
        /// packageName, so positional calls must follow this list.
        /// </summary>
        public ProcessData(string name, string version, string packageName, string key, string folderName, string folderPath, string description, string inputArguments, string internalArguments, bool autoStart, bool alwaysRunning, TargetFramework targetFramework, JObject extendedMetadata, bool hiddenForAttendedUser, long? folderId, bool isFromPersonalWorkspace)
        {
            Name = name;
            Version = version;
            Key = key;
            PackageName = packageName;
            FolderId = folderId;
            FolderName = folderName;
            FolderPath = folderPath;
            Description = description;
            InputArguments = inputArguments;
            InternalArguments = internalArguments;
            AutoStart = autoStart;
            AlwaysRunning = alwaysRunning;
            TargetFramework = targetFramework;
            ExtendedMetadata = extendedMetadata;
            HiddenForAttendedUser = hiddenForAttendedUser;
            IsFromPersonalWorkspace = isFromPersonalWorkspace;
        }
    }

    public sealed class LocalProcessInformation
    {
        public ProcessData Process { get; }
        /// <summary>
        /// Only code in this assembly can change the state after construction; Process stays fixed.
        /// </summary>
        public ProcessInstallationState InstallationState { get; internal set; }
        public LocalProcessInformation(ProcessData process, ProcessInstallationState installationState)
        {
            Process = process;
            InstallationState = installationState;
        }
    }
}
