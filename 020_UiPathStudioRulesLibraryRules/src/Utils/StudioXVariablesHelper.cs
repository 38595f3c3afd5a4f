using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

/// <summary>
/// The variables the business profile (StudioX) declares on its own: the saved-values variable that
/// holds the values saved for later.
/// </summary>
internal static class StudioXVariablesHelper
{
    internal const string SavedValuesVariableName = "SavedValues";

    internal static bool SavedValuesVariableExists(IWorkflowModel workflowModel) =>
        workflowModel.Root?.Variables?.Any(IsStudioXIgnoredVariable) == true;

    internal static bool IsStudioXIgnoredVariable(IVariableModel variable) =>
        string.Equals(variable?.DisplayName, SavedValuesVariableName, StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// The workbook variable a business sequence (SequenceX) declares for the workbook it works on.
/// </summary>
internal static class SequenceXWorkbookVariableHelper
{
    internal static bool IsSequenceXWorkbookVariable(IActivityModel activity, IVariableModel variable) =>
        activity?.Type?.FromFullyQualifiedName()?.EndsWith("SequenceX") == true &&
        variable?.Type?.Contains("Workbook") == true;
}
