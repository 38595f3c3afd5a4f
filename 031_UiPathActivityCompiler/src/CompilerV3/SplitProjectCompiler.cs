/*
 * Compiles each selected workflow into its own assembly, in parallel. Each workflow's code is
 * generated with a fresh factory collection, so its factory classes go into that workflow's
 * assembly. An AssemblyInfo tree with the workflow's XAML hash is added to each one. Assembly
 * names are built from the library name and the workflow's relative path. When the mapper is
 * enabled, it is compiled on its own into a separate assembly named after the library, after all
 * workflows are done.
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

internal class SplitProjectCompiler : ProjectCompiler
{
    internal SplitProjectCompiler(IEnumerable<IWorkflowDocument> projectWorkflows, IEnumerable<IWorkflowDocument> workflowsToCompile, CompilationOptions compilationOptions, IEnumerable<KeyValuePair<string, System.Reflection.Assembly>>? fixedAssemblies = null)
        : base(projectWorkflows, workflowsToCompile, compilationOptions, fixedAssemblies)
    {
    }

    public override bool IsSplitCompilation => true;

    public override bool AddAssemblyHash => true;

    public override IEnumerable<Tuple<string, MemoryStream>> Compile(LoggingScope loggingScope)
    {
        // ConcurrentBag is filled from parallel threads and keeps no order, so the returned
        // entries come in no fixed order.
        var compileOut = new ConcurrentBag<Tuple<string, MemoryStream>>();

        LoggingManager.ExecuteCompiler(loggingScope, csharpCompilerScope =>
        {
            Parallel.ForEach(_workflowsToCompile, workflowToCompile =>
            {
                var workflowCompilationUnit = GetWorkflowCompilationUnit(workflowToCompile);

                compileOut.Add(Compile(workflowCompilationUnit, loggingScope));
            });

            // Parallel.ForEach returns only after every workflow is compiled, so the mapper comes
            // last; its path uses the library name, for example OutputFolder/Lib.dll, or a bare
            // ".dll" when LibraryName is null.
            if (_compilationOptions.EmbedMapperFunction)
            {
                compileOut.Add(CompileMapper(loggingScope));
            }
        });
        return compileOut;
    }

    private WorkflowCompilationUnit GetWorkflowCompilationUnit(IWorkflowDocument workflowDocument)
    {
        var settings = GetCodeSettings(workflowDocument);
        // A new factory collection for each workflow means parallel workflows never share one
        // instance.
        var factories = new ActivitiesCompiler.Factories();
        var workflowBuilder = new ActivitiesCompiler.WorkflowBuilder(workflowDocument.DocumentAbsolutePath, factories, settings, new XamlEvents(settings));

        // Disposed when the method returns, so it spans the GetCode and GetClassesCode calls
        // below.
        using var assemblyLoader = new AssemblyLoadContextResolver();

        var workflowCodeItem = workflowBuilder.GetCode();
        // Read after GetCode, once the builder has used the factories.
        var factoriesCodeItems = factories.GetClassesCode();

        return new WorkflowCompilationUnit
        {
            RelativePath = workflowDocument.RelativePath,
            AbsolutePath = workflowDocument.DocumentAbsolutePath,
            WorkflowCode = new CodeItem(workflowCodeItem.Name,workflowCodeItem.Code),
            FactoriesCode = new List<CodeItem>(factoriesCodeItems.Select(fc => new CodeItem(fc.Name, fc.Code)))
        };
    }

    private Tuple<string, MemoryStream> CompileMapper(LoggingScope loggingScope)
    {
        var syntaxTreeFilePathToActivity = new FilePathToActivityMapper(this);
        var syntaxTree = syntaxTreeFilePathToActivity.GenerateMapFilePathToActivity();
        var libraryName = LibraryName ?? "";

        var assemblyStream = CompileSyntaxTrees(libraryName, new[] {syntaxTree}, loggingScope);

        var assemblyfilePath = GetAssemblyFilePath(libraryName);
        return new Tuple<string, MemoryStream>(assemblyfilePath, assemblyStream);

    }

    private Tuple<string, MemoryStream> Compile(WorkflowCompilationUnit workflowCompilationUnit, LoggingScope loggingScope)
    {
        var syntaxTrees = new List<SyntaxTree>();

        var sourceText = SourceText.From(workflowCompilationUnit.WorkflowCode.Code, encoding: null, SourceHashAlgorithm.Sha1);
        var syntaxTree = _compilerService.ParseSyntaxTree(sourceText);

        syntaxTrees.Add(syntaxTree);

        // Requires FactoriesCode to be set; the Select is lazy and runs when AddRange enumerates
        // it.
        var factoriesTrees = workflowCompilationUnit.FactoriesCode!.Select(fc =>
        {
            var factorySourceText = SourceText.From(fc.Code, encoding: null, SourceHashAlgorithm.Sha1);
            return _compilerService.ParseSyntaxTree(factorySourceText);
        });
        syntaxTrees.AddRange(factoriesTrees);

        // The hash of the workflow's file goes into the AssemblyInfo, in line with AddAssemblyHash
        // being true; AbsolutePath must be set.
        var xamlHash = CompilerUtils.GetXamlHash(workflowCompilationUnit.AbsolutePath!);
        var assemblyInfoSyntaxTree = AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(AssemblyVersion, "C#", xamlHash);
        syntaxTrees.Add(assemblyInfoSyntaxTree);

        var assemblyName = AssemblyNamingUtils.GetActivityAssemblyShortName(LibraryName, workflowCompilationUnit.RelativePath);
        var assemblyStream = CompileSyntaxTrees(assemblyName, syntaxTrees, loggingScope);

        var assemblyfilePath = GetAssemblyFilePath(assemblyName);

        return new Tuple<string, MemoryStream>(assemblyfilePath, assemblyStream);
    }
}
