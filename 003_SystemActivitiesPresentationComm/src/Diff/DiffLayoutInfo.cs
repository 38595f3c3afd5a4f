using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Diff;

/// <summary>
/// Provides layout information for diff operations, including placeholder dimensions and the placeholders of child
/// elements.
/// </summary>
/// <remarks>Use this class to access or modify layout details used when rendering or comparing diffs between
/// activities. All properties are read-write, allowing for dynamic adjustment of layout as needed. Equality comparison
/// checks both the placeholder and all child placeholders for exact matches. Immutability is not guaranteed; callers
/// should avoid modifying instances used elsewhere if immutability is required.</remarks>
public sealed class DiffLayoutInfo : IEquatable<DiffLayoutInfo>
{
    public DiffPlaceholder? Placeholder { get; set; }

    public IReadOnlyList<DiffPlaceholder> ChildPlaceholders { get; set; } = [];

    public bool Equals(DiffLayoutInfo? other)
    {
        if (other == null)
        {
            return false;
        }

        if (!Equals(Placeholder, other.Placeholder))
        {
            return false;
        }

        if (ChildPlaceholders.Count != other.ChildPlaceholders.Count)
        {
            return false;
        }

        for (var i = 0; i < ChildPlaceholders.Count; i++)
        {
            if (!Equals(ChildPlaceholders[i], other.ChildPlaceholders[i]))
            {
                return false;
            }
        }

        return true;
    }

    public override bool Equals(object? obj) => obj is DiffLayoutInfo other
        && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Placeholder, ChildPlaceholders.Count);
}
