namespace System.Activities.Presentation.Common.Wrappers;

/// <summary>
/// Specifies that a class should include a factory for creating design-time wrappers associated with activity
/// designers.
/// </summary>
/// <remarks>Applying this attribute to a class signals to the design environment that instances of the class can
/// be wrapped for customization or metadata purposes during the design process. The provided factory is responsible for
/// instantiating the appropriate wrapper types. This attribute is typically used in scenarios involving activity
/// designers and design-time services.</remarks>
/// <param name="factory"> The factory responsible for creating design-time wrappers. Cannot be null.</param>
[AttributeUsage(AttributeTargets.Class)]
public sealed class DesignWrapperFactoryAttribute(IActivityDesignWrapperFactory factory) : Attribute
{
    public IActivityDesignWrapperFactory Factory { get; } = factory;
}
