/*
 * Resolves SolidColorBrush resources by key through the inherited lookup.
 */
using System.Windows.Media;

namespace UiPath.Studio.Shared.Converters
{
    public class ResourceToSolidColorBrushConverter : ResourceConverterBase<SolidColorBrush>
    {
    }
}
