/*
 * Decides whether an If activity's Then or Else branch is empty. A missing branch counts as empty,
 * and a present one counts only when it is a Sequence with no children, so any other single
 * activity, even one without children, counts as content.
 */
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class IfElseModelExtensions
{
    internal static bool HasEmptyThenBlock(this IIfElseModel ifElseModel)
    {
        return IsEmptyThenElseBlock(ifElseModel.ThenBlock);
    }

    internal static bool HasEmptyElseBlock(this IIfElseModel ifElseModel)
    {
        return IsEmptyThenElseBlock(ifElseModel.ElseBlock);
    }

    private static bool IsEmptyThenElseBlock(IActivityModel thenElseActivityModel)
    {
        if (thenElseActivityModel is null)
        {
            return true;
        }

        return thenElseActivityModel.IsSequence() && CheckIfEmptySequence(thenElseActivityModel);
    }

    private static bool CheckIfEmptySequence(IActivityModel thenElseActivityModel)
        => thenElseActivityModel.Children is null || thenElseActivityModel.Children.Count == 0;
}
