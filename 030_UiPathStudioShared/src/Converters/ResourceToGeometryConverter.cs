/*
 * Resolves resources as Geometry objects and adds nothing of its own to ResourceConverterBase.
 */
using System.Windows.Media;

namespace UiPath.Studio.Shared.Converters
{
    public class ResourceToGeometryConverter : ResourceConverterBase<Geometry>
    {
        public ResourceToGeometryConverter() : base()
        {
        }
    }
}
