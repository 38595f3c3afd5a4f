/*
 * Extends a save and cancel diff context with a check-then-execute pair for selecting a row by
 * string.
 */
namespace UiPath.Studio.Contracts
{
    public interface IRowDiffContext : ISaveCancelDiffContext
    {
        bool CanSelectRow(string arg);

        void SelectRowExecute(string arg);
    }
}
