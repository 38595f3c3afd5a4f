using System;

namespace UiPath.Studio.Contracts.Recents
{
    /// <summary>
    /// Document information container.
    /// </summary>
    public interface IDocumentReferenceData
    {
        /// <summary>
        /// Document name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Document description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Document location.
        /// </summary>
        Uri Location { get; set; }

        /// <summary>
        /// Last opened date and time.
        /// Set by the IRecentDocumentRepository implementation when the document is opened.
        /// </summary>
        DateTime LastOpenedDateTime { get; set; }

        /// <summary>
        /// Certifies if Project is Pinned to list
        /// </summary>
        bool IsPinnedRecentDocument { get; set; }

        object Tag { get; set; }

        string ImageKey { get; set; }
    }
}
