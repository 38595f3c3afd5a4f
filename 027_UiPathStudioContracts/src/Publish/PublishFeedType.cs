/*
 * Kinds of feed to publish to; an unset value reads as Custom.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public enum PublishFeedType
    {
        Custom = 0,
        PersonalWorkspace,
        TenantPackages,
        FolderPackages,
        HostLibraries,
        TenantLibraries,
        Local
    }
}
