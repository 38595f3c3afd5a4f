/*
 * Read-only description of a coded workflow class with an entry-point method: its location,
 * usings, in, out and in-out arguments, and argument names in entry-point order.
 */
using System.Collections.Generic;

namespace UiPath.Studio.ProjectCompiler.Models.Interfaces
{
    public interface ICodedWorkflowWithEntryPoint
    {
        string ClassName { get; }
        string ClassNamespace { get; }
        string EntryPointMethodName { get; }
        string FilePath { get; }
        IEnumerable<IArgumentInfo> InArgs { get; }
        IEnumerable<ITypeInfo> OutArgs { get; }
        IEnumerable<ITypeInfo> InOutArgs { get; }
        IEnumerable<string> OrderedEntryPointArgNames { get; }
        IEnumerable<string> Usings { get; }
    }
}
