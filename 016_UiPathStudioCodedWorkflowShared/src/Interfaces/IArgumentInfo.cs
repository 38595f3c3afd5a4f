namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Encapsulates information about a method or user event argument
/// </summary>
public interface IArgumentInfo
{
    /// <summary>
    /// The type of the argument
    /// </summary>
    ITypeInfo TypeInfo { get; }

    /// <summary>
    /// The C# expression for the default value (or default constructor)
    /// </summary>
    string DefaultValueExpression { get; }
}
