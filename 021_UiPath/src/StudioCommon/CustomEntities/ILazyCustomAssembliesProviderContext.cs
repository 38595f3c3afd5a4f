namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// The interface that defines access to an ICustomAssembliesProviderContext object,
/// that can be requested before the object exists.
/// </summary>
public interface ILazyCustomAssembliesProviderContext
{
    /// <summary>
    /// Gets the context.
    /// </summary>
    ICustomAssembliesProviderContext Context { get; }
}
