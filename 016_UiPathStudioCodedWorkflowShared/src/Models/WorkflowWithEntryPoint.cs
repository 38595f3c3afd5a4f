/*
 * Describes a workflow file's entry point: its input, output and in/out arguments, its usings and
 * a test-case flag. The constructor starts with no usings and the flag off; the arguments can be
 * set only inside the class, while the other properties can be set from outside.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

internal class WorkflowWithEntryPoint : IWorkflowEntrypoint
{
    public IEnumerable<IArgumentInfo> InArgs { get; private set; }
    public IEnumerable<ITypeInfo> OutArgs { get; private set; }
    public IEnumerable<ITypeInfo> InOutArgs { get; private set; }
    public string FilePath { get; set; }
    public bool IsTestCaseEntrypoint { get; set; }
    public IEnumerable<string> Usings { get; set; }

    public WorkflowWithEntryPoint(string filePath, IEnumerable<IArgumentInfo> inArgs, IEnumerable<ITypeInfo> outArgs,
        IEnumerable<ITypeInfo> inOutArgs)
    {
        InArgs = inArgs;
        OutArgs = outArgs;
        InOutArgs = inOutArgs;
        FilePath = filePath;
        Usings = new HashSet<string>();
        IsTestCaseEntrypoint = false;
    }
}
