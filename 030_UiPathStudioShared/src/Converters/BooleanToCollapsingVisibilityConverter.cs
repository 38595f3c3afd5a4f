using System.Windows;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Implements a boolean to visibility converter (true -> Visible, false -> Collapsed).
    /// </summary>
    /// <remarks>
    /// The collapsing version means that it doesn't take any space on the UI 
    /// when not visible (compared to just setting <see cref="Visibility.Hidden"/>.
    /// </remarks>
    public sealed class BooleanToCollapsingVisibilityConverter : BooleanConverter<Visibility>
    {
        public BooleanToCollapsingVisibilityConverter()
            : base(Visibility.Visible, Visibility.Collapsed)
        { }
    }
}
