namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Interface that defines callbacks that get executed during the LoadCustomAssemblies process.
/// </summary>
public interface ILoadCustomAssembliesCallbackObject
{
    /// <summary>
    /// Replaces a reference to an assembly with another reference.
    /// Normally used to replace an assembly with its designer version.
    /// </summary>
    /// <param name="oldAssemblyName">Assembly we want to replace.</param>
    /// <param name="newAssemblyName">Assembly we replace with.</param>
    void ReplaceAssemblyReference(string oldAssemblyName, string newAssemblyName);
}
