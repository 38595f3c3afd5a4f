using System.Collections.Generic;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.Contracts.Recents
{
    /// <summary>
    /// Recent/Pinned Document Registry Service.
    /// </summary>
    public interface IRecentDocumentRepository
    {
        /// <summary>
        /// Retrieves Recent/Pinned documents.
        /// </summary>
        /// <returns>A list containing recent documents.</returns>
        IList<IDocumentReferenceData> GetRecentDocuments();

        IList<IDocumentReferenceData> GetPerProfileRecentDocuments(IProfile profile);

        /// <summary>
        /// Saves recent documents.
        /// </summary>
        /// <param name="documents">The recent/pinned document collection.</param>
        void Save(IEnumerable<IDocumentReferenceData> documents);

        /// <summary>
        /// Adds a serializer that will be used when reading recent/pinned items
        /// </summary>
        void AddSerializer(IRecentDocumentSerializer recentProjectSerializer);

        /// <summary>
        /// Builds the DocumentData based on a persistable item
        /// </summary>
        /// <param name="project">the project</param>
        /// <returns>the data of the document</returns>
        IDocumentReferenceData GetDocumentData(IPersistableItem project);
    }
}
