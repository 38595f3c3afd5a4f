using System.Windows;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Implements a negated boolean to visibility converter (true -> Hidden, false -> Visible).
    /// </summary>
    /// <remarks>
    /// It uses only hidden not collapsed (compared to <see cref="NegatedBooleanToCollapsingVisibilityConverter"/>),
    /// meaning it takes space on the UI but is not visible.
    /// </remarks>
    public sealed class NegatedBooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        public NegatedBooleanToVisibilityConverter()
            : base(Visibility.Hidden, Visibility.Visible)
        { }
    }
}
