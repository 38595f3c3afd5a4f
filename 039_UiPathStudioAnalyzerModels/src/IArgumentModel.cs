namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// The direction a workflow's or an activity's argument passes its value in.
/// </summary>
public enum ArgumentDirection
{
    In,
    Out,
    InOut
}

/// <summary>
/// An argument is a variable that passes a value in or out; its default value is the variable's.
/// </summary>
public interface IArgumentModel : IVariableModel
{
    ArgumentDirection Direction { get; }
}
