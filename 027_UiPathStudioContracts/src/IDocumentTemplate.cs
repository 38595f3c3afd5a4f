/*
 * A cloneable template for new documents, with a group name, display order and project
 * write-access requirement.
 */
namespace UiPath.Studio.Contracts
{
    public interface IDocumentTemplate : ITemplate, System.ICloneable
    {
        bool RequiresProjectWriteAccess { get; }
        string GroupName { get; }
        int DisplayOrder { get; }
    }
}
