/*
 * Serializable pairing of an analyzer metadata type with its metadata entry.
 */
namespace UiPath.Studio.Contracts.Metadata
{
    [System.Serializable]
    public sealed class MetadataSource
    {
        public AnalyzerMetadataType MetadataType { get; set; }
        public IMetadataEntry Metadata { get; set; }
    }
}
