/*
 * Reads and records the feature a type requires, kept as a FeatureAttribute among the type's
 * attributes through the injected type descriptor.
 */
using UiPath.Studio.App.Wrappers;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.App.Features;

public sealed class TypeToFeatureRegistry : ITypeToFeatureRegistry
{
    private readonly ITypeDescriptor _typeDescriptor;

    public TypeToFeatureRegistry(ITypeDescriptor typeDescriptor)
    {
        _typeDescriptor = typeDescriptor;
    }

    public FeatureId GetRequiredFeature(Type type)
    {
        var attributes = _typeDescriptor.GetAttributes(type);
        // Null when the descriptor yields no attributes or no FeatureAttribute; with several, the
        // first wins.
        return attributes?.OfType<FeatureAttribute>().FirstOrDefault()?.Feature;
    }

    public void SetRequiredFeature(Type type, FeatureId feature)
    {
        _typeDescriptor.AddAttibutes(type, new Attribute[] { new FeatureAttribute(feature) });
    }
}
