/*
 * Describes a coded workflow class and its entrypoint method: its location, namespace and name,
 * and its in, out and in/out arguments. The constructor fixes the identity and the argument lists.
 * File path, usings, entrypoint line, task return flag, test-case flag and summary can still be
 * set afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models
{
    public class CodedWorkflowWithEntryPoint : ICodedWorkflowWithEntryPoint
    {
        public string FilePath { get; set; }
        public string ClassName { get; private set; }
        public string ClassNamespace { get; private set; }
        public string EntryPointMethodName { get; private set; }
        public IEnumerable<IArgumentInfo> InArgs { get; private set; }
        public IEnumerable<ITypeInfo> OutArgs { get; private set; }
        public IEnumerable<ITypeInfo> InOutArgs { get; private set; }
        /// <summary>
        /// Tuple element names are positional only, so the first item of each constructor tuple
        /// becomes Name and the second becomes Type.
        /// </summary>
        public IEnumerable<(string Name, string Type)> OrderedEntryPointArgs { get; private set; }
        public IEnumerable<string> Usings { get; set; }
        public int LineOfEntryPoint { get; set; }
        public bool HasTaskReturnType { get; set; }

        public bool IsTestCaseEntrypoint { get; set; }
        public string Summary { get; set; }

        public CodedWorkflowWithEntryPoint(string filePath, string classNamespace, string className, string entryPointMethodName, IEnumerable<IArgumentInfo> inArgs, IEnumerable<ITypeInfo> outArgs, IEnumerable<ITypeInfo> inOutArgs, IEnumerable<(string InvocationName, string MethodName)> orderedEntryPointArgs, string? summary)
        {
            FilePath = filePath;
            ClassNamespace = classNamespace;
            ClassName = className;
            EntryPointMethodName = entryPointMethodName;
            InArgs = inArgs;
            OutArgs = outArgs;
            InOutArgs = inOutArgs;
            OrderedEntryPointArgs = orderedEntryPointArgs;
            // Usings starts as an empty sequence rather than null, so callers can enumerate it
            // before it is set.
            Usings = Enumerable.Empty<string>();
            Summary = summary;
        }
    }
}
