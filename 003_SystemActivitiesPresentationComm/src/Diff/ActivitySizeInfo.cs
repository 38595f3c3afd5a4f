namespace System.Activities.Presentation.Common.Diff;

/// <summary>
/// Stores size information for a designer element's header and total height, supporting comparison and merging
/// operations.
/// </summary>
/// <remarks>ActivitySizeInfo provides a simple value type for representing and comparing the size of a designer
/// element, where either the total height or header height can be omitted using conventional sentinel values. This type
/// is immutable and safe for use in scenarios such as diffing, incremental layout, or change propagation where only
/// partial size information may be available. Instances can be merged to combine information from multiple sources,
/// ignoring missing values. Equality and hash code implementations enable use in collections and comparison
/// scenarios.</remarks>
public readonly struct ActivitySizeInfo : IEquatable<ActivitySizeInfo>
{
    private const double BelowZeroValue = -1;

    public static readonly ActivitySizeInfo Empty = new(BelowZeroValue, BelowZeroValue);

    public ActivitySizeInfo(double totalHeight, double headerHeight)
    {
        TotalHeight = totalHeight;
        HeaderHeight = headerHeight;
    }

    public double TotalHeight { get; }

    public double HeaderHeight { get; }

    public bool HasTotalHeight => TotalHeight >= 0;

    public bool HasHeaderHeight => HeaderHeight >= 0;

    public bool IsEmpty => !HasTotalHeight && !HasHeaderHeight;

    public static ActivitySizeInfo WithTotalHeight(double totalHeight) => new(totalHeight, BelowZeroValue);

    public static ActivitySizeInfo WithHeaderHeight(double headerHeight) => new(BelowZeroValue, headerHeight);

    public ActivitySizeInfo MergeWith(ActivitySizeInfo other) => new(
        other.HasTotalHeight ? other.TotalHeight : TotalHeight,
        other.HasHeaderHeight ? other.HeaderHeight : HeaderHeight);

    public bool Equals(ActivitySizeInfo other) => TotalHeight.Equals(other.TotalHeight)
        && HeaderHeight.Equals(other.HeaderHeight);

    /// <summary>
    /// Determines whether the specified object is equal to the current ActivitySizeInfo instance.
    /// </summary>
    /// <remarks>Equality is determined by comparing the underlying values of the TotalHeight and HeaderHeight
    /// properties of each instance. All other reference types are considered unequal.</remarks>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>true if the specified object is an ActivitySizeInfo with the same TotalHeight and HeaderHeight values as this
    /// instance; otherwise, false.</returns>
    public override bool Equals(object? obj) => obj is ActivitySizeInfo info && Equals(info);

    public override int GetHashCode() => HashCode.Combine(TotalHeight, HeaderHeight);

    public static bool operator ==(ActivitySizeInfo left, ActivitySizeInfo right) => left.Equals(right);

    public static bool operator !=(ActivitySizeInfo left, ActivitySizeInfo right) => !left.Equals(right);
}
