/*
 * Parses the excluded activity names, then hands them to Walkthrough with fresh visited sets and
 * the project's expression language; Walkthrough fills the message list the helper evaluates.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Security;

internal static partial class SecureStringToStringRule
{
    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var messageList = new List<InspectionMessage>();
        // Entries are trimmed and blanks dropped, so "A, ,B" gives [A, B] and an unset parameter
        // gives an empty list.
        var excludedActivitiesList = ruleInstance.GetParameterValue(ExcludedParameterKey, string.Empty)
            .Split(',').Select(name => name.Trim()).Where(name => name.Length > 0).ToList();

        Walkthrough(workflowModel.Root, workflowModel.Project.ExpressionLanguage, new HashSet<IActivityModel>(),
            new HashSet<IVariableModel>(), messageList, excludedActivitiesList);

        return Helpers.ComputeInspectionResult(ruleInstance, messageList);
    }
}
