/*
 * Immutable job descriptor whose identity is its Guid alone. Equals, ==, != and GetHashCode all
 * use Identifier, so two values with different process or display name but the same Identifier
 * compare equal and share a hash.
 */
using System;

using UiPath.Models;

namespace UiPath.Service.Api
{
    public readonly struct JobData : IEquatable<JobData>
    {
        public ProcessData? Process { get; }
        public string DisplayName { get; }
        public Guid Identifier { get; }

        public bool Equals(JobData other) => Identifier == other.Identifier;

        public override bool Equals(object? obj) => obj is JobData other && Equals(other);
        public override int GetHashCode() => Identifier.GetHashCode();

        public static bool operator ==(JobData left, JobData right) => left.Equals(right);
        public static bool operator !=(JobData left, JobData right) => !left.Equals(right);

        public JobData(ProcessData? process, string? displayName, Guid identifier)
        {
            Process = process;
            DisplayName = displayName;
            Identifier = identifier;
        }
    }
}
