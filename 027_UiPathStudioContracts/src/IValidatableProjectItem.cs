/*
 * Project tree item that is also validatable and carries an ignored flag.
 */
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Contracts
{
    public interface IValidatableProjectItem : IProjectItem, ITreeModel<IProjectItem>, IValidable
    {
        bool IsIgnored { get; }
    }
}
