/*
 * Describes a workflow entry point through in, out and in-out arguments, file path, usings and a
 * test case flag. The derived interface adds class, namespace, method name, line, ordered name and
 * type argument pairs, summary, and whether it returns a Task.
 */
using System.Collections.Generic;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowWithEntryPoint : IWorkflowEntrypoint
{
    string ClassName { get; }

    string ClassNamespace { get; }

    string EntryPointMethodName { get; }

    int LineOfEntryPoint { get; set; }

    IEnumerable<(string Name, string Type)> OrderedEntryPointArgs { get; }

    bool HasTaskReturnType { get; set; }

    string Summary { get; set; }
}

public interface IWorkflowEntrypoint
{
    IEnumerable<IArgumentInfo> InArgs { get; }

    IEnumerable<ITypeInfo> OutArgs { get; }

    IEnumerable<ITypeInfo> InOutArgs { get; }

    string FilePath { get; set; }

    bool IsTestCaseEntrypoint { get; set; }

    IEnumerable<string> Usings { get; set; }
}
