/*
 * A project item in the item tree that can report whether it is ignored.
 */
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Contracts
{
    public interface IIgnorableProjectItem : IProjectItem, ITreeModel<IProjectItem>
    {
        bool IsIgnored { get; }
    }
}
