/*
 * Extends the generic factory over documents and templates with an Id and editor creation.
 * GetExportOptions lists the formats for a document, and ExportAsync exports it using a
 * SaveInformation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace UiPath.Studio.Contracts
{
    public interface IDocumentFactory : IFactory<IDocument, IDocumentTemplate>
    {
        string Id { get; }

        IDocumentEditor CreateEditor(IDocument document);

        IEnumerable<PersistenceOptions> GetExportOptions(IDocument doc);

        Task<bool> ExportAsync(IDocument item, SaveInformation info);
    }
}
