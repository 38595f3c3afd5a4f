/*
 * Declares which actions a unit undergoes, the compiler kinds, and the data a compilation unit
 * carries: file paths, class and namespace names, category and visibility. File units add code
 * items, an ActivityBuilder, assembly attributes, activity metadata and a view model.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>
    /// The values combine as bits: Mapper | Compile = 0x3 marks both actions, and None = 0 marks
    /// neither.
    /// </summary>
    [Flags]
    internal enum CompileActions
    {
        None = 0x0,
        Mapper = 0x1,
        Compile = 0x2
    }

    public enum CompilerType
    {
        Full = 0,
        Split = 1,
        CodedWorkflows = 2,
        CodedWorkflowsApi = 3
    }

    internal interface ICompilationUnit
    {
        internal string AbsoluteFilePath { get; }
        internal string Category { get; }
        internal string ClassName { get; }
        internal CompileActions CompileAction { get; }
        internal bool IsPublic { get; }
        internal string OriginalNamespaceName { get; }
        internal string RelativeFilePath { get; }
        internal string ResolvedNamespaceName { get; set; }
        internal string XmlNamespacePart { get; set; }
    }

    internal interface IFileCompilationUnit : ICompilationUnit
    {
        List<string> CodeItems { get; }
        System.Activities.ActivityBuilder ActivityBuilder { get; set; }
        string AssemblyAttributes { get; set; }
        UiPath.ActivityCompiler.Utils.ActivityInformationMetadata ActivityInformationMetadata { get; set; }
        string ViewModel { get; set; }
    }
}
