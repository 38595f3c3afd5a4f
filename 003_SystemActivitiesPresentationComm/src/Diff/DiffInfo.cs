using System.Collections.Generic;

namespace System.Activities.Presentation.Common.Diff;

/// <summary>
/// Represents information about modifications, additions, or deletions within a diff, and provides access to detailed
/// property-level changes.
/// </summary>
/// <remarks>The DiffInfo class is abstract and serves as a base for more specific diff information types. Use the
/// <see cref="IsModified"/>, <see cref="IsNew"/>, and <see cref="IsDeleted"/> properties to determine the overall nature of
/// the change. To retrieve detailed information about individual property changes, use the <see cref="GetPropertyDiff"/>
/// method. All properties and behaviors are intended for use in diff analysis and reporting scenarios.</remarks>
public abstract class DiffInfo
{
    public bool IsModified { get; set; }

    public bool IsNew { get; set; }

    public bool IsDeleted { get; set; }

    public bool IsUnchanged => !IsModified && !IsNew && !IsDeleted;

    public IReadOnlyDictionary<string, ActivityPropertyDiffInfo> Properties { get; set; } = new Dictionary<string, ActivityPropertyDiffInfo>();

    public ActivityPropertyDiffInfo? GetPropertyDiff(string propertyName)
    {
        if (string.IsNullOrEmpty(propertyName))
        {
            return null;
        }

        Properties.TryGetValue(propertyName, out var propertyDiff);
        return propertyDiff;
    }
}
