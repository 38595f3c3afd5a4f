using System.ComponentModel;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Represents information about a document for an event that can be cancelled
/// </summary>
public sealed class CancellableDocumentEventArgs : CancelEventArgs
{
    public CancellableDocumentEventArgs(IDocument document)
    {
        Document = document;
    }

    /// <summary>
    /// Data associated to the event
    /// </summary>
    public IDocument Document { get; }
}
