/*
 * Scope of project metadata edits; AddRemoveEntryPoints is the only member.
 */
namespace UiPath.Studio.Contracts
{
    public enum EditProjectMetadataScope
    {
        AddRemoveEntryPoints
    }
}
