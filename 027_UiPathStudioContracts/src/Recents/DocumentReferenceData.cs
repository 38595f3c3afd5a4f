/*
 * Mutable data for one recent-document entry: name, description, location, last-opened time,
 * pinned flag, an image key and an untyped Tag object.
 */
using System;

namespace UiPath.Studio.Contracts.Recents
{
    public sealed class DocumentReferenceData : IDocumentReferenceData
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public Uri Location { get; set; }

        public DateTime LastOpenedDateTime { get; set; }

        public bool IsPinnedRecentDocument { get; set; }

        public object Tag { get; set; }

        public string ImageKey { get; set; }
    }
}
