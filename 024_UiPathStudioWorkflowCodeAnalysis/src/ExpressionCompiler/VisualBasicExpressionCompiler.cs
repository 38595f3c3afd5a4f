/*
 * Produces Visual Basic source around workflow expressions and parses it into a Roslyn library
 * compilation, mirroring the C# compiler with VB syntax. The base class renders the templates here
 * and takes the Dim lines from GetVariablesAsString and GetExpressionsString. The flat overload
 * yields one module with one Sub. The scoped overload yields one file per root scope, with nested
 * scopes as With blocks. The VB core runtime is embedded, and System is always referenced
 * alongside the caller's assemblies.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project.Extensions;
using UiPath.Shared;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Workflow.CodeAnalysis.ExpressionCompiler
{
    public sealed class VisualBasicExpressionCompiler : ExpressionCompilerBase
    {
        /// <summary>
        /// Each namespace becomes an Imports line; the quoted literal ends in a newline because VB
        /// needs one statement per line.
        /// </summary>
        protected override string ExpressionTemplate => $@"<namespaces: {{ namespace | 'Imports <namespace>{Environment.NewLine}' }}>
Module ValidationModule
    Sub ValidationMethod
        <variables>
        <expressions>
    End Sub
End Module";

        /// <summary>
        /// Methods sit directly in the module, so the base class indents their headers by one tab.
        /// </summary>
        protected override string Template => $@"<namespaces: {{ namespace | 'Imports <namespace>{Environment.NewLine}' }}>
Module ValidationModule
<workflows: {{ workflow | <workflow> }}>
End Module{Environment.NewLine}";

        /// <summary>
        /// Sub names carry a number shared across all files of one call, which keeps each name
        /// distinct.
        /// </summary>
        protected override string WorkflowMethodTemplate(int methodNumber) =>
$@"<indentation>Sub ValidationScope{methodNumber}()<outerScopeVariables><variables><expressions>
<childrenScopes: {{ childScope | <childScope> }}>
<indentation>End Sub{Environment.NewLine}";

        /// <summary>
        /// VB has no bare block statement, so With True opens a nested block whose Dim declarations
        /// stay local to it; the generated lines never use the True target.
        /// </summary>
        protected override string ChildrenScopeTemplate() =>
$@"<indentation>With True<variables><expressions>
<childrenScopes: {{ childScope | <childScope> }}>
<indentation>End With{Environment.NewLine}";

        protected override IEnumerable<string> MandatoryAssemblies =>
            new[] { typeof(object).Assembly.GetName().Name, "System" };
        
        public override UiPath.Project.ExpressionLanguage ExpressionLanguage =>
            UiPath.Project.ExpressionLanguage.VisualBasic;

        public override Compilation Compile(IEnumerable<string> expressionTexts, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames, IEnumerable<IVariableModel> variables)
        {
            var tree = VisualBasicSyntaxTree.ParseText(CreateProgram(expressionTexts, namespaces, variables));
            // embedVbCoreRuntime compiles the VB runtime helpers into the compilation, so
            // constructs that lower to them bind without a reference to the Microsoft.VisualBasic
            // assembly.
            var options = new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, embedVbCoreRuntime: true, optimizationLevel: OptimizationLevel.Release)
                .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);
            return VisualBasicCompilation.Create(
                "ExpressionValidation",
                options: options)
                .AddReferences(GetAssemblies(assemblyNames))
                .AddSyntaxTrees(tree);
        }

        public override Compilation Compile(IEnumerable<ExpressionsInScope> rootExpressions, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames)
        {
            var sources = CreateProgram(rootExpressions, namespaces);
            var syntaxTrees = new ConcurrentBag<SyntaxTree>();

            // Files are parsed in parallel, and the trees land in the bag in no fixed order.
            Parallel.ForEach(sources, source =>
            {
                var tempSyntaxTree = VisualBasicSyntaxTree.ParseText(source);
                syntaxTrees.Add(tempSyntaxTree);
            });

            var options = new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, embedVbCoreRuntime: true, optimizationLevel: OptimizationLevel.Release)
                .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);
            return VisualBasicCompilation.Create(
                "ExpressionValidation",
                options: options)
                .AddReferences(GetAssemblies(assemblyNames))
                .AddSyntaxTrees(syntaxTrees);
        }

        protected override string GetVariablesAsString(IEnumerable<IVariableModel> variables, int indendation = 0)
        {
            var sb = new System.Text.StringBuilder();
            // The leading newline is required because the templates place declarations directly
            // after the Sub or With header, and VB needs each declaration on its own line.
            if (variables.Any())
            {
                sb.AppendLine();
            }
            foreach (var variable in variables)
            {
                var variableName = (variable as UiPath.Studio.DataBaseServer.Shared.Models.Workflow.Activity.Interfaces.IMemberModelInternal)?.Name ?? variable.DisplayName;
                var variableType = variable.Type.GetTypeSafe().GetFriendlyTypeName(UiPath.Project.ExpressionLanguage.VisualBasic);
                // Declared without an initializer; e.g. a variable total of friendly type Integer
                // becomes "Dim total As Integer ".
                sb.AppendLine($"{GetIndendation(indendation)}Dim {variableName} As {variableType} ");
            }

            return sb.ToString();
        }

        protected override string GetExpressionsString(IEnumerable<string> expressions, int indendation = 0)
        {
            int variableName = 0;
            var sb = new System.Text.StringBuilder();
            if (expressions.Any())
            {
                sb.AppendLine();
            }
            foreach (var expression in expressions)
            {
                // Dim without As lets the expression alone determine each local's type; numbering
                // restarts at temp0 on every call.
                sb.AppendLine($"{GetIndendation(indendation)}Dim temp{variableName++} = {expression}");
            }

            return sb.ToString();
        }
    }
}
