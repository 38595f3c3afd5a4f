namespace UiPath.Studio.Contracts.Recents
{
    /// <summary>
    /// Interface for Additional Document Info
    /// </summary>
    public interface IDocumentInfoTag
    {
        string DocumentType { get; }
    }
}
