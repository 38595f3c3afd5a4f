/*
 * Reads a type's component-model attribute collection and adds further attributes to a type.
 */
using System;
using System.ComponentModel;

namespace UiPath.Studio.App.Wrappers;

public interface ITypeDescriptor
{
    AttributeCollection GetAttributes(Type componentType);
    void AddAttibutes(Type componentType, params Attribute[] attributes);
}
