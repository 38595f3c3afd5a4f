/*
 * Root object of the metadata JSON file: a format version plus the collected entries.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Metadata;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    internal class MetadataFileModel
    {
        public string Version { get; set; }

        public ICollection<IMetadataEntry> Metadata { get; set; } = new List<IMetadataEntry>();
    }
}
