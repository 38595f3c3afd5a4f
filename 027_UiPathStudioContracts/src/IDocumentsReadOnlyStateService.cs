/*
 * Keeps registered read-only behaviors and refreshes read-only state, either for every document or
 * for one.
 */
namespace UiPath.Studio.Contracts
{
	public interface IDocumentsReadOnlyStateService
	{
		void Refresh();
		void RefreshDocument(IDocument document);
		void RegisterBehavior(IDocumentReadOnlyBehavior behavior);
		void UnregisterBehavior(IDocumentReadOnlyBehavior behavior);
	}
}
