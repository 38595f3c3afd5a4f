using TelemetryClient.Contracts.Attributes;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Represents an object that can be saved.
    /// </summary>
    public interface IPersistableItem
    {
        /// <summary>
        /// Gets the item's display name.
        /// </summary>
        [TelemetryPropertyAttribute(Sensitive = true)]
        string DisplayName { get; }

        /// <summary>
        /// Gets or sets the path of the physical file.
        /// </summary>
        string FilePath { get; set; }

        /// <summary>
        /// ID of the factory that opened this document.
        /// </summary>
        string FactoryId { get; set; }
    }
}
