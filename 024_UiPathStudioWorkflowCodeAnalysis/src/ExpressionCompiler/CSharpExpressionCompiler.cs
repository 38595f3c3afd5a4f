/*
 * Builds C# source text that embeds workflow expressions in a generated class and parses it into a
 * Roslyn library compilation. The base class fills the templates below through its CreateProgram
 * overloads and calls back into GetVariablesAsString and GetExpressionsString for the lines inside
 * each body. The flat overload produces a single file with one method. The scoped overload
 * produces one file per root scope, with nested scopes rendered as bare brace blocks. References
 * come from the caller's assembly names plus the core library.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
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
    public class CSharpExpressionCompiler : ExpressionCompilerBase
    {
        /// <summary>
        /// Layout for the flat overload: every variable and expression lands in one
        /// ValidationMethod body, with one using directive per namespace.
        /// </summary>
        protected override string ExpressionTemplate =>
              @"<namespaces: { namespace | using <namespace>; }>
              namespace ValidationNamespace
              {
                public sealed class ValidationClass
                {
                  private void ValidationMethod()
                  {
                    <variables>
                    <expressions>
                  }
                }
              }";

        /// <summary>
        /// Per-file layout for the scoped overload; the base class supplies already rendered
        /// methods, indented two tabs because they sit inside a namespace and a class.
        /// </summary>
        protected override string Template =>
            $@"<namespaces: {{ namespace | using <namespace>;{Environment.NewLine} }}>
namespace ValidationNamespace
{{
    public sealed class ValidationClass
    {{
<workflows: {{ workflow | <workflow> }}>
    }}
}}{Environment.NewLine}";

        /// <summary>
        /// Each root scope becomes a private method numbered from a counter shared by all files of
        /// one call, so method names stay distinct; outer-scope arguments are declared before the
        /// scope's own variables and expressions.
        /// </summary>
        protected override string WorkflowMethodTemplate(int methodNumber)
            => $@"<indentation>private void ValidationScope{methodNumber}()
<indentation>{{<outerScopeVariables><variables><expressions>
<childrenScopes: {{ childScope | <childScope> }}>
<indentation>}}{Environment.NewLine}";

        /// <summary>
        /// A child scope is a bare C# block, so declarations inside it are local to that block, and
        /// blocks can nest to any depth.
        /// </summary>
        protected override string ChildrenScopeTemplate() =>
$@"<indentation>{{<variables><expressions>
<childrenScopes: {{ childScope | <childScope> }}>
<indentation>}}{Environment.NewLine}";

        /// <summary>
        /// Only the assembly defining object is forced in; the base class unions it with the
        /// caller's names, so a duplicate is dropped.
        /// </summary>
        protected override IEnumerable<string> MandatoryAssemblies =>
            new[] { typeof(object).Assembly.GetName().Name };

        public override UiPath.Project.ExpressionLanguage ExpressionLanguage =>
            UiPath.Project.ExpressionLanguage.CSharp;

        public override Compilation Compile(IEnumerable<string> expressionTexts, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames, IEnumerable<IVariableModel> variables)
        {
            var tree = CSharpSyntaxTree.ParseText(CreateProgram(expressionTexts, namespaces, variables));
            // The desktop identity comparer applies framework version unification when binding
            // references; nothing is emitted, and only the Compilation object is returned.
            var options =
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release)
                .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);
            return CSharpCompilation.Create(
                "ExpressionsValidation",
                options: options)
                .AddReferences(GetAssemblies(assemblyNames))
                .AddSyntaxTrees(tree);
        }

        public override Compilation Compile(IEnumerable<ExpressionsInScope> rootExpressions, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames)
        {
            var sources = CreateProgram(rootExpressions, namespaces);
            var syntaxTrees = new ConcurrentBag<SyntaxTree>();

            // Each generated file is parsed independently and in parallel; ConcurrentBag collects
            // the trees across threads, and their order is unspecified.
            Parallel.ForEach(sources, source =>
            {
                var tempSyntaxTree = CSharpSyntaxTree.ParseText(source);
                syntaxTrees.Add(tempSyntaxTree);
            });

            var options =
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release)
                .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);
            return CSharpCompilation.Create(
                "ExpressionsValidation",
                options: options)
                .AddReferences(GetAssemblies(assemblyNames))
                .AddSyntaxTrees(syntaxTrees);
        }

        protected override string GetVariablesAsString(IEnumerable<IVariableModel> variables, int indendation = 0)
        {
            var sb = new System.Text.StringBuilder();
            // The leading newline moves declarations off the line holding the opening brace,
            // because the templates insert them directly after it.
            if (variables.Any())
            {
                sb.AppendLine();
            }
            foreach (var variable in variables)
            {
                // Uses the internal member name when the model exposes one and falls back to the
                // display name otherwise.
                var variableName = (variable as UiPath.Studio.DataBaseServer.Shared.Models.Workflow.Activity.Interfaces.IMemberModelInternal)?.Name ?? variable.DisplayName;
                var variableType = variable.Type.GetTypeSafe().GetFriendlyTypeName(UiPath.Project.ExpressionLanguage.CSharp);
                // Initializing with default(T) makes every later read in an expression definitely
                // assigned; e.g. friendly type List<string> and name items give "List<string>
                // items = default(List<string>);".
                sb.AppendLine($"{GetIndendation(indendation)}{variableType} {variableName} = default({variableType});");
            }

            return sb.ToString();
        }

        protected override string GetExpressionsString(IEnumerable<string> expressions, int indentation = 0)
        {
            int variableName = 0;
            var sb = new System.Text.StringBuilder();
            if (expressions.Any())
            {
                sb.AppendLine();
            }
            foreach (var expression in expressions)
            {
                // Each expression becomes the initializer of a fresh local, so it is checked as a
                // value; numbering restarts on every call, e.g. two expressions give temp0 and
                // temp1.
                sb.AppendLine($"{GetIndendation(indentation)}var temp{variableName++} = {expression};");
            }

            return sb.ToString();
        }
    }
}
