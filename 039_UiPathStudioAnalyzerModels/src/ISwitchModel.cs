/*
 * A Switch activity as its cases, each a case expression's text and the activity it runs.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface ISwitchModel : IActivityModel
{
    IReadOnlyCollection<ISwitchCaseModel> Cases { get; }
}

public interface ISwitchCaseModel
{
    string CaseExpression { get; }
    IActivityModel Activity { get; }
}
