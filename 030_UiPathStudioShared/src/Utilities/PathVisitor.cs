/*
 * Records the chain of tree nodes from the root down to a visited node.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Utilities
{
    public class PathVisitor : ITreeNodeViewModelVisitor
    {
        public ReadOnlyCollection<object> Path => _path.AsReadOnly();

        private readonly List<object> _path = new List<object>();
        
        public void Visit<T>(TreeNodeViewModel<T> treeModel) where T:ITreeModel<T>
        {
            // Follows Parent links up to the root and then reverses the list. Visiting B under A
            // under the root gives root, A, B.
            for (TreeNodeViewModel<T> node = treeModel; node != null; node = node.Parent)
            {
                _path.Add(node);
            }

            _path.Reverse();
        }
    }
}
