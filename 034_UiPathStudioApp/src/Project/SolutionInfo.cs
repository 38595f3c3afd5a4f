using UiPath.Studio.Contracts.Recents;

namespace UiPath.Studio.App.Project
{
    /// <summary>
    /// Object used for storing this type of document in recents list
    /// </summary>
    public sealed class SolutionInfo : IDocumentInfoTag
    {
        //document type is used to find this documentInfo object.
        public const string SolutionDocumentType = "Solution";

        /// <summary>
        /// Recents lookups match on this type string, so changing the constant orphans existing
        /// entries.
        /// </summary>
        public string DocumentType => SolutionDocumentType;
    }
}
