/*
 * Anything that can open its own documentation.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IDocumentable
    {
        void OpenDocumentation();
    }
}
