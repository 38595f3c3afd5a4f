using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

/// <summary>
/// One activity that saves or reads a value saved for later, with its place in the walk of the workflow.
/// </summary>
internal sealed class SavedForLaterOccurrence
{
    public string ActivityName { get; set; }
    public int TraversalIndex { get; set; }
}

/// <summary>
/// A value saved for later: the activities that save it (creators) and those that read it (consumers).
/// </summary>
internal sealed class SavedForLaterInfo
{
    public SavedForLaterInfo(IVariableModel variable, IActivityModel activity)
    {
        Variable = variable;
        Activity = activity;
    }

    public IVariableModel Variable { get; }
    public IActivityModel Activity { get; }
    public List<SavedForLaterOccurrence> CreatorsInfo { get; set; } = new();
    public List<SavedForLaterOccurrence> ConsumersInfo { get; set; } = new();

    /// <summary>The first activity, in walk order, that saves the value.</summary>
    public SavedForLaterOccurrence FirstInitialization => CreatorsInfo.OrderBy(c => c.TraversalIndex).FirstOrDefault();

    /// <summary>The first activity that reads the value once it was saved.</summary>
    public SavedForLaterOccurrence FirstUsage => FirstInitialization is { } first
        ? ConsumersInfo.Where(c => c.TraversalIndex >= first.TraversalIndex).OrderBy(c => c.TraversalIndex).FirstOrDefault()
        : null;
}
