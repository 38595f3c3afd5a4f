namespace UiPath.Studio.Contracts.Features;

/// <summary>
/// Any object that has a name that identifies it.
/// </summary>
public interface INamedElement
{
    /// <summary>
    /// The name of the element.
    /// </summary>
    string Name { get; }
}
