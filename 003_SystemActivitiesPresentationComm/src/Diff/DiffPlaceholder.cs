namespace System.Activities.Presentation.Common.Diff;

/// <summary>
/// Represents a placeholder in a diff operation, containing information about its position, height, and bottom margin.
/// </summary>
public sealed class DiffPlaceholder : IEquatable<DiffPlaceholder>
{
    private const double Epsilon = 1e-6;

    public int Index { get; set; }

    public double Height { get; set; }

    public double BottomMargin { get; set; }

    public bool Equals(DiffPlaceholder? other) => other != null
        && Index == other.Index
        && Math.Abs(Height - other.Height) < Epsilon
        && Math.Abs(BottomMargin - other.BottomMargin) < Epsilon;

    public override bool Equals(object? obj) => obj is DiffPlaceholder other && Equals(other);

    public override int GetHashCode() => Index.GetHashCode();
}
