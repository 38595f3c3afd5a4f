/*
 * An interface with no members, so implementing it adds no code.
 */
namespace UiPath.Studio.Contracts.Metadata
{
    public interface IMetadataEntry
    {
    }
}
