/*
 * Changes a document's read-only state only when the document is non-null, allows the change and
 * differs from the requested state.
 */
namespace UiPath.Studio.Contracts.Utils
{
    public static class DocumentExtensionMethods
    {
        public static void TrySetReadOnly(this IDocument document, bool readOnlyState)
        {
            if (document == null)
            {
                return;
            }

            if (document.CanChangeReadOnlyState && document.IsReadOnly != readOnlyState)
            {
                document.IsReadOnly = readOnlyState;
            }
        }
    }
}
