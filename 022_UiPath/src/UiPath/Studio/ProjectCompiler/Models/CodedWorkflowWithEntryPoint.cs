/*
 * Holds what was parsed about a coded workflow's entry point: its file, class, namespace, method
 * and arguments split into in, out and in/out groups. The constructor sets the identifying data
 * and argument lists. Usings and LineOfEntryPoint stay settable and are filled in through an
 * object initializer after construction; Usings starts as an empty sequence until then.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.ProjectCompiler.Models.Interfaces;

namespace UiPath.Studio.ProjectCompiler.Models
{
    public class CodedWorkflowWithEntryPoint : ICodedWorkflowWithEntryPoint
    {
        public string FilePath { get; private set; }
        public string ClassName { get; private set; }

        public string ClassNamespace { get; private set; }

        public string EntryPointMethodName { get; private set; }

        /// <summary>
        /// Parameters that are not also returned as a tuple element, each with its default value as
        /// source text.
        /// </summary>
        public IEnumerable<IArgumentInfo> InArgs { get; private set; }

        /// <summary>
        /// Doesn't contain InOutArgs
        /// </summary>
        public IEnumerable<ITypeInfo> OutArgs { get; private set; }

        /// <summary>
        /// Entries whose name and type text appear both as a parameter and as a tuple return
        /// element.
        /// </summary>
        public IEnumerable<ITypeInfo> InOutArgs { get; private set; }

        /// <summary>
        /// Every parameter name in declaration order, including those also placed in InOutArgs.
        /// </summary>
        public IEnumerable<string> OrderedEntryPointArgNames { get; private set; }

        public IEnumerable<string> Usings { get; set; }

        public int LineOfEntryPoint { get; set; }
        public CodedWorkflowWithEntryPoint(string filePath,
                           string classNamespace,
                           string className,
                           string entryPointMethodName,
                           IEnumerable<IArgumentInfo> inArgs,
                           IEnumerable<ITypeInfo> outArgs,
                           IEnumerable<ITypeInfo> inOutArgs,
                           IEnumerable<string> orderedEntryPointArgNames)
        {
            FilePath = filePath;
            ClassNamespace = classNamespace;
            ClassName = className;
            EntryPointMethodName = entryPointMethodName;
            InArgs = inArgs;
            OutArgs = outArgs;
            InOutArgs = inOutArgs;
            OrderedEntryPointArgNames = orderedEntryPointArgNames;
            Usings = Enumerable.Empty<string>();
        }
    }
}
