using System;

namespace UiPath.NuGet
{
    /// <summary>
    /// A package id with a version. Two packages are the same when both match, ignoring case.
    /// </summary>
    public readonly struct Package : IEquatable<Package>
    {
        public Package(string id, string version)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; }

        public string Version { get; }

        public bool HasId(string id) => string.Equals(Id, id, StringComparison.OrdinalIgnoreCase);

        public bool Equals(Package other) => HasId(other.Id) && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is Package other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Id?.ToLowerInvariant(), Version?.ToLowerInvariant());

        public override string ToString() => $"{Id} {Version}";
    }
}
