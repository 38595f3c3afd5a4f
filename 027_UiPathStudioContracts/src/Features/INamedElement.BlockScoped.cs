/*
 * Minimal contract for elements that expose a read-only string Name.
 */
namespace UiPath.Studio.Contracts.Features
{
    public interface INamedElement
    {
        string Name { get; }
    }
}
