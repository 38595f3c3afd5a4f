/*
 * Compiles every selected workflow into one library assembly. A single factory collection is
 * shared by the code generation of every workflow, and its classes are added after all the
 * workflow classes. The generated sources are parsed in parallel. The path-to-activity mapper tree
 * is added when enabled, and an AssemblyInfo tree without a XAML hash is always added. The base
 * class then compiles all the trees together into one in-memory assembly.
 */
namespace UiPath.ActivityCompiler.CompilerV3;

using System;
using CompilationOptions = UiPath.ActivityCompiler.CompilationOptions;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;

internal class FullProjectCompiler : ProjectCompiler
{
    internal FullProjectCompiler(IEnumerable<IWorkflowDocument> projectWorkflows, IEnumerable<IWorkflowDocument> workflowsToCompile, CompilationOptions compilationOptions, IEnumerable<KeyValuePair<string, System.Reflection.Assembly>>? fixedAssemblies = null)
        : base(projectWorkflows, workflowsToCompile, compilationOptions, fixedAssemblies)
    {
    }

    public override bool IsSplitCompilation => false;

    public override bool AddAssemblyHash => false;

    public override IEnumerable<Tuple<string, MemoryStream>> Compile(LoggingScope loggingScope)
    {
        // The callback below adds a single entry to this list: the library's output path and its
        // assembly stream.
        var compileOut = new List<Tuple<string, MemoryStream>>();

        LoggingManager.ExecuteCompiler(loggingScope, csharpCompilerScope =>
        {
            var codeItems = GetCodeItems();

            var syntaxTrees = new ConcurrentBag<SyntaxTree>();
            // ConcurrentBag keeps no order, so the order of trees handed to the compiler can vary
            // from run to run; each source is hashed with SHA-1.
            Parallel.ForEach(codeItems, codeItem => syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(codeItem.Code, encoding: null, SourceHashAlgorithm.Sha1))));

            if (_compilationOptions.EmbedMapperFunction)
            {
                var syntaxTreeFilePathToActivity = new FilePathToActivityMapper(this);
                var syntaxTree = syntaxTreeFilePathToActivity.GenerateMapFilePathToActivity();
                syntaxTrees.Add(syntaxTree);
            }

            // Add AssemblyInfo.cs file
            var assemblyInfoSyntaxTree = AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(AssemblyVersion, "C#", null);

            syntaxTrees.Add(assemblyInfoSyntaxTree);
            // A null LibraryName becomes an empty name, so the file is a bare ".dll" in the output
            // folder; for example, "Lib" gives OutputFolder/Lib.dll.
            var libraryName = _compilationOptions.LibraryName ?? "";
            var assemblyStream = CompileSyntaxTrees(libraryName, syntaxTrees, loggingScope);
            compileOut.Add(new Tuple<string, MemoryStream>(GetAssemblyFilePath(libraryName), assemblyStream));
        });

        return compileOut;
    }

    private IEnumerable<CodeItem> GetCodeItems()
    {
        var classList = new List<CodeItem>();
        // Created before any workflow is built and disposed when the method returns, so it spans
        // code generation for every workflow.
        using var assemblyLoader = new AssemblyLoadContextResolver();

        // One instance serves all workflows, and its classes are read only after every workflow
        // builder has used it.
        var factories = new ActivitiesCompiler.Factories();

        foreach(var workflow in _workflowsToCompile)
        {
            var settings = GetCodeSettings(workflow);

            var codeItem = new ActivitiesCompiler.WorkflowBuilder(workflow.DocumentAbsolutePath, factories, settings, new XamlEvents(settings)).GetCode();
            classList.Add(new CodeItem(codeItem.Name, codeItem.Code));
        }

        classList.AddRange(factories.GetClassesCode().Select(fc => new CodeItem(fc.Name, fc.Code)));

        return classList;
    }
}
