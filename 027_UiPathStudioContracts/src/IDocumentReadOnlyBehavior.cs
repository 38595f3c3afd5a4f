/*
 * A rule that is asked whether a given document must be read-only.
 */
namespace UiPath.Studio.Contracts
{
	public interface IDocumentReadOnlyBehavior
    {
        bool RequiresReadOnlyState(IDocument document);
    }
}
