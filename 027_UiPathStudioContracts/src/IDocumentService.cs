/*
 * Tracks the open documents and the settable active document, building on the factory collection
 * for documents. It raises events across a document's life: created, opened, modified, activated
 * and closed. Activation and closing each also have a cancellable event that comes with
 * CancellableDocumentEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace UiPath.Studio.Contracts
{
    public interface IDocumentService : IFactoryCollection<IDocument, IDocumentFactory, IDocumentTemplate>
    {
        IDocument ActiveDocument { get; set; }

        IEnumerable<IDocument> Documents { get; }

        event EventHandler<ChangeEventArgs<IDocument>> ActiveDocumentChanged;

        event EventHandler<CancellableDocumentEventArgs> ActiveDocumentChanging;

        event EventHandler<DocumentEventArgs> DocumentCreated;

        event EventHandler<DocumentEventArgs> DocumentClosed;

        event EventHandler<CancellableDocumentEventArgs> DocumentClosing;

        event EventHandler<DocumentEventArgs> DocumentModified;

        event EventHandler<DocumentEventArgs> DocumentOpened;

        Task SaveAll();

        void ValidateAll();

        /// <summary>
        /// force defaults to false, and the result is a bool.
        /// </summary>
        bool RequestClose(IDocument document, bool force = false);

        /// <summary>
        /// ResolveEditor returns a task, while GetEditor returns the editor synchronously.
        /// </summary>
        Task<IDocumentEditor> ResolveEditor(IDocument document);

        IDocumentEditor GetEditor(IDocument document);

        /// <summary>
        /// info defaults to null, so a caller can export with only the document.
        /// </summary>
        Task<bool> ExportAsync(IDocument item, SaveInformation info = null);

        IEnumerable<PersistenceOptions> GetExportOptions(IDocument item);

        /// <summary>
        /// path and dialogTitle both default to null, so the persistence options alone are enough
        /// to call this.
        /// </summary>
        SaveInformation GetSaveAsInformation(IEnumerable<PersistenceOptions> persistenceOptions, string path = null, string dialogTitle = null);
    }
}
