using System.Windows;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Converts a boolean value to a collapsing <see cref="Visibility"/> (never "hidden").
    /// </summary>
    /// <remarks>
    /// The semantics here is negated, meaning that <see langword="false"/> values convert
    /// to <see cref="Visibility.Visible"/>, and <see langword="true"/> values convert to
    /// <see cref="Visibility.Collapsed"/>.
    /// </remarks>
    public sealed class NegatedBooleanToCollapsingVisibilityConverter : BooleanConverter<Visibility>
    {
        public NegatedBooleanToCollapsingVisibilityConverter()
            : base(Visibility.Collapsed, Visibility.Visible)
        { }
    }
}
