/*
 * Adds Reload to document editors, which unloads then loads the same editor.
 */
namespace UiPath.Studio.Contracts
{
    public static class DocumentEditorExtensions
    {
        public static void Reload(this IDocumentEditor documentEditor)
        {
            documentEditor.Unload();
            documentEditor.Load();
        }
    }
}
