/*
 * Visitor over tree nodes; Visit is generic, so one visitor handles any node whose model is a tree
 * model of its own type.
 */
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface ITreeNodeViewModelVisitor
    {
        void Visit<T>( TreeNodeViewModel<T> treeNodeViewModel ) where T : ITreeModel<T>;
    }
}
