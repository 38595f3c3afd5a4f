using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.WorkflowProcessor.Common.Preprocessing;

/// <summary>
/// An argument of a coded workflow's entry point: its C# type and, for an in argument, the source
/// text of its default value.
/// </summary>
public sealed class CodeWorkflowArgument : WorkflowArgument
{
    public ITypeInfo TypeInfo { get; set; }

    public string DefaultValueExpression { get; set; }
}
