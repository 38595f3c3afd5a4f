/*
 * Turns expressions, variables and nested scopes into source text with StringTemplate and leaves
 * parsing and compiling to the language-specific subclass. The flat CreateProgram renders
 * ExpressionTemplate once. The scoped CreateProgram renders Template once per root scope in
 * parallel, building each method from WorkflowMethodTemplate and recursing through
 * ChildrenScopeTemplate for child scopes. Both overloads call the subclass's GetVariablesAsString
 * and GetExpressionsString for the lines in each body. Indentation grows by one tab per nesting
 * level, starting from a language-dependent default.
 */
using StringTemplate = Antlr4.StringTemplate.Template;
using Microsoft.CodeAnalysis;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis.Interfaces;

namespace UiPath.Studio.Workflow.CodeAnalysis.ExpressionCompiler
{
    public abstract class ExpressionCompilerBase : IExpressionCompiler
    {
        protected abstract IEnumerable<string> MandatoryAssemblies { get; }
        public abstract UiPath.Project.ExpressionLanguage ExpressionLanguage { get; }

        public abstract Compilation Compile(IEnumerable<ExpressionsInScope> rootExpressions, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames);
        public abstract Compilation Compile(IEnumerable<string> expressionTexts, IEnumerable<string> namespaces, IEnumerable<string> assemblyNames, IEnumerable<IVariableModel> variables);

        protected abstract string Template { get; }
        protected abstract string ExpressionTemplate { get; }
        protected abstract string ChildrenScopeTemplate();
        protected abstract string WorkflowMethodTemplate(int methodNumber);
        protected abstract string GetVariablesAsString(IEnumerable<IVariableModel> variables, int indentation = 0);
        protected abstract string GetExpressionsString(IEnumerable<string> expressions, int indentation = 0);

        protected string CreateProgram(IEnumerable<string> expressions, IEnumerable<string> namespaces, IEnumerable<IVariableModel> variables)
        {

            // The attribute names must match the placeholders in ExpressionTemplate; the flat form
            // always renders at indentation zero.
            var template = new StringTemplate(ExpressionTemplate);
            template.Add("namespaces", namespaces);
            template.Add("variables", GetVariablesAsString(variables));
            template.Add("expressions", GetExpressionsString(expressions));
            return template.Render();
        }

        protected List<string> CreateProgram(IEnumerable<ExpressionsInScope> rootExpressions, IEnumerable<string> namespaces)
        {
            // ConcurrentBag gathers files written from parallel iterations, so the returned list
            // does not follow the input order.
            var files = new ConcurrentBag<string>();
            // Shared by every file of this call and bumped with Interlocked, so methods are
            // numbered 1, 2, 3 and so on without repeats, even when files render concurrently.
            int workflowNumber = 0;

            // With no root scopes, one file is still produced: the namespaces followed by an empty
            // class or module.
            if (!rootExpressions.Any())
            {
                files.Add(createProgram(rootExpressions));
            }

            // One file per root scope, each holding a single method.
            Parallel.ForEach(rootExpressions, expr =>
            {
                files.Add(createProgram(new[] { expr }));
            });

            return files.ToList();

            string createProgram(IEnumerable<ExpressionsInScope> expressions)
            {
                var template = new StringTemplate(Template);
                template.Add("namespaces", namespaces);
                template.Add("workflows", getWorkflows(expressions, GetDefaultIndentation()));
                return template.Render();
            }

            IEnumerable<string> getWorkflows(IEnumerable<ExpressionsInScope> workflows, int indentation)
            {
                var proceduresInString = new List<string>();
                foreach (var workflow in workflows)
                {
                    // The number is baked into the template text itself, so a fresh template is
                    // built for each workflow.
                    var template = new StringTemplate(WorkflowMethodTemplate(Interlocked.Increment(ref workflowNumber)));
                    template.Add("indentation", GetIndendation(GetDefaultIndentation()));

                    // Body content sits one level deeper than the method header; e.g. in C# the
                    // header gets two tabs and the declarations three.
                    SetRootVariablesAndExpressions(template, workflow, indentation + 1);
                    template.Add("outerScopeVariables", GetVariablesAsString(workflow.OuterScopeArguments, indentation + 1));
                    template.Add("childrenScopes", SetChildrenScopes(workflow, indentation + 1));
                    proceduresInString.Add(template.Render());
                }
                return proceduresInString;
            }
        }

        /// <summary>
        /// Recurses depth-first over child scopes, one tab deeper per level, and returns the
        /// rendered blocks in ChildScopes order; a scope without children yields an empty list, so
        /// its placeholder renders nothing.
        /// </summary>
        private IEnumerable<string> SetChildrenScopes(ExpressionsInScope rootScope, int indendation)
        {
            var result = new List<string>();
            foreach (var childScope in rootScope.ChildScopes)
            {
                var template = new StringTemplate(ChildrenScopeTemplate());
                template.Add("indentation", GetIndendation(indendation));
                SetRootVariablesAndExpressions(template, childScope, indendation + 1);
                template.Add("childrenScopes", SetChildrenScopes(childScope, indendation + 1));
                result.Add(template.Render());
            }
            return result;
        }

        private void SetRootVariablesAndExpressions(StringTemplate template, ExpressionsInScope rootScope, int indentation)
        {
            template.Add("variables", GetVariablesAsString(rootScope.Arguments, indentation));
            template.Add("expressions", GetExpressionsString(GetListOfExpressionsString(rootScope.Expressions), indentation));
        }

        private static IEnumerable<string> GetListOfExpressionsString(IEnumerable<IExpressionModel> expressions)
        {
            // Keeps expressions with a non-blank DefaultValue or DefinedExpression and prefers
            // DefaultValue; e.g. DefaultValue " " with DefinedExpression "a + 1" yields "a + 1",
            // while "5" with "a + 1" yields "5".
            return expressions.Where(e => !string.IsNullOrWhiteSpace(e.DefaultValue) || !string.IsNullOrWhiteSpace(e.DefinedExpression)).Select(e => !string.IsNullOrWhiteSpace(e.DefaultValue) ? e.DefaultValue : e.DefinedExpression);
        }

        protected IEnumerable<Microsoft.CodeAnalysis.MetadataReference> GetAssemblies(IEnumerable<string> assemblyNames) =>
            MetadataHelper.GetMetadataReferences(assemblyNames.Union(MandatoryAssemblies));

        protected static string GetIndendation(int indentationLevel) =>
            new string('\t', indentationLevel);

        /// <summary>
        /// C# methods sit inside a namespace and a class, two levels deep; VB methods sit inside a
        /// module, one level deep.
        /// </summary>
        private int GetDefaultIndentation() =>
            ExpressionLanguage != UiPath.Project.ExpressionLanguage.VisualBasic ? 2 : 1;
    }
}
