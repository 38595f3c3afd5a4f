/*
 * Reads and adds type-level component attributes through the static TypeDescriptor, behind
 * ITypeDescriptor.
 */
using System.ComponentModel;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class TypeDescriptorWrapper : ITypeDescriptor
    {
        public AttributeCollection GetAttributes(Type componentType)
        {
            return TypeDescriptor.GetAttributes(componentType);
        }

        public void AddAttibutes(Type componentType, params Attribute[] attributes)
        {
            // Attributes added this way are visible to later GetAttributes calls for that type.
            TypeDescriptor.AddAttributes(componentType, attributes);
        }
    }
}
