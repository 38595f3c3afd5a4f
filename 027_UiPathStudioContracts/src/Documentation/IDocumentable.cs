/*
 * Lets an object open its own documentation through one parameterless call.
 */
namespace UiPath.Studio.Contracts.Documentation
{
    public interface IDocumentable
    {
        void OpenDocumentation();
    }
}
