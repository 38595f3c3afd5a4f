using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Represents information about a document for an event
/// </summary>
public sealed class DocumentEventArgs : EventArgs
{
    public DocumentEventArgs(IDocument document)
    {
        Document = document;
    }

    /// <summary>
    /// Data associated to the event
    /// </summary>
    public IDocument Document { get; }
}
