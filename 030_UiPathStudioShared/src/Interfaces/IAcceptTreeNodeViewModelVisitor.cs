/*
 * Internal double-dispatch hook that lets a node pass itself to a tree node visitor.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    internal interface IAcceptTreeNodeViewModelVisitor
    {
        void AcceptVisitor(ITreeNodeViewModelVisitor visitor);
    }
}
