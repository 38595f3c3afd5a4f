using System.Xml.Linq;

namespace UiPath.Studio.Contracts.Recents
{
    /// <summary>
    /// Provides methods for Document Reference data serializing.
    /// </summary>
    public interface IRecentDocumentSerializer
    {
        /// <summary>
        /// Deserializes an xml element into reference data.
        /// </summary>
        /// <param name="element">The xml element containing document reference data.</param>
        /// <param name="data">The deserialized data.</param>
        /// <returns>True if there is data to be deserialized.</returns>
        bool TryDeserialize(XElement element, out IDocumentReferenceData data);

        /// <summary>
        /// Deserializes an item into reference data.
        /// </summary>
        bool TryDeserialize(IPersistableItem item, out IDocumentReferenceData data);

        /// <summary>
        /// Serializes a document reference data into an xml element.
        /// </summary>
        /// <param name="data">The data to be serialized.</param>
        /// <param name="element">The serialized data.</param>
        /// <returns>True if data can be serialized, otherwise false.</returns>
        bool TrySerialize(IDocumentReferenceData data, XElement element);
    }
}
