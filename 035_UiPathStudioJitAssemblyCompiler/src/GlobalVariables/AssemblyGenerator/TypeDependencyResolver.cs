/*
 * Works out which loaded assemblies a generated global variables assembly must reference. Three
 * sources are merged: the assemblies of every type reachable from the variables' types, a fixed
 * set of base assemblies, and loaded assemblies whose short name matches a dotted name written in
 * a variable declaration of the generated syntax trees. The candidate pool is the assembly
 * container's activity assemblies when one is given, otherwise the app domain's assemblies.
 * Dynamic assemblies are always excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.VisualBasic;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Shared.Extensions;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGenerator
{
    public class TypeDependencyResolver : ITypeDependencyResolver
    {
        private readonly IAppDomain _appDomain;
        private readonly IAssemblyContainer _assemblyContainer;
        /// <summary>
        /// Looked up by exact short name among the candidate assemblies; a name with no loaded
        /// match is simply absent from the result.
        /// </summary>
        private static readonly string[] DefaultAssembliesNames = { "netstandard", "System.Runtime", "System.ComponentModel.TypeConverter" };
        /// <summary>
        /// Takes the leading run of word characters and dots, so matching stops at the first
        /// generic bracket: "System.Collections.Generic.List(Of String)" gives
        /// "System.Collections.Generic.List".
        /// </summary>
        private static readonly Regex SimpleQualifiedNameRegex = new Regex("^[\\w.]+");

        public TypeDependencyResolver(IAppDomain appDomain, IAssemblyContainer assemblyContainer = null)
        {
            this._appDomain = appDomain;
            this._assemblyContainer = assemblyContainer;
        }

        public IEnumerable<Assembly> GetRequiredDependencies(IEnumerable<Type> globalVariablesTypes, IEnumerable<SyntaxTree> syntaxTrees, ExpressionLanguage expressionLanguage)
        {
            var dependenciesOfGlobalVariablesTypes = FlattenDependencies(globalVariablesTypes).Select(t => t.Assembly);
            var usedTypeNodes = syntaxTrees.SelectMany(s => this.GetUsedTypesSyntaxNodes(s, expressionLanguage));
            var possibleAssemblyNames = GetPossibleAssemblyNames(usedTypeNodes);
            var possibleUserDefinedAssemblies = this.GetAllDependencies()
                .Where(a => possibleAssemblyNames.Any(d => d.Equals(a.GetCachedShortName())));

            // Grouping by short name keeps the first assembly of each name, so type-derived
            // assemblies win over default ones, and both win over name matches.
            return dependenciesOfGlobalVariablesTypes
                .Union(GetDefaultAssemblies())
                .Union(possibleUserDefinedAssemblies)
                .GroupBy(t => t.GetCachedShortName())
                .Select(g => g.First())
                .Where(a => !a.IsDynamic);
        }


        public IEnumerable<Assembly> GetAllDependencies()
        {
            // A null container, or a container returning null, falls back to the app domain.
            return (this._assemblyContainer?.GetActivitiesAssemblies() ?? this._appDomain.GetAssemblies()).Where(a => !a.IsDynamic);
        }

        internal static IEnumerable<string> GetPossibleAssemblyNames(IEnumerable<SyntaxNode> syntaxNodes)
        {
            // Nested qualified names each produce a candidate: "System.Data.DataTable" also yields
            // its inner node "System.Data", which matches an assembly with exactly that short
            // name.
            return syntaxNodes.Select(a => a.ToString())
                .Select(id => SimpleQualifiedNameRegex.Match(id))
                .Where(m => m.Success)
                .Select(m => m.Value).Distinct();
        }

        private IEnumerable<Assembly> GetDefaultAssemblies()
        {
            return this.GetAllDependencies().Where(a => DefaultAssembliesNames.Any(d => d.Equals(a.GetCachedShortName())));
        }

        internal static IEnumerable<Type> FlattenDependencies(IEnumerable<Type> types)
        {
            // Breadth-first walk; the queue admits each type only once, so repeats end the walk,
            // including a generic definition that returns itself.
            var queue = new UniqueQueue<Type>(types);

            while (queue.TryDequeue(out var next))
            {
                if (next.BaseType != null)
                {
                    queue.Enqueue(next.BaseType);
                }

                if (next.IsGenericType)
                {
                    queue.Enqueue(next.GetGenericTypeDefinition());
                    // Open parameters such as T are skipped; for Dictionary<string, List<int>>
                    // this adds string and List<int>, and List<int> later adds int.
                    next.GetGenericArguments().Where(d => !d.IsGenericParameter).ForEach(d => queue.Enqueue(d));
                }
                else
                {
                    var elementType = next.GetElementType();
                    if (elementType != null)
                    {
                        queue.Enqueue(elementType);
                    }
                }
            }

            // The set holds the starting types plus every type reached.
            return queue.Hash;
        }

        public IEnumerable<SyntaxNode> GetUsedTypesSyntaxNodes(SyntaxTree syntaxTree, ExpressionLanguage expressionLanguage)
        {
            SyntaxNode rootSyntaxNode = expressionLanguage == ExpressionLanguage.CSharp
                ? (syntaxTree as CSharpSyntaxTree)?.GetCompilationUnitRoot()
                : (syntaxTree as VisualBasicSyntaxTree)?.GetCompilationUnitRoot();
            // Null when the tree's kind does not match the language, so a mismatched tree
            // contributes no names.
            if (rootSyntaxNode == null)
            {
                return Array.Empty<SyntaxNode>();
            }

            return rootSyntaxNode.DescendantNodes() // returns the entire tree
                .ToVariableDeclaratorSyntax(expressionLanguage)
                .SelectMany(v => v.DescendantNodes()) // returns the declarator syntax which does not have a useful type for us
                .ToQualifiedNameSyntax(expressionLanguage)
                .Select(n => n); // returns the qualified name syntax alone, which has the full type name or the namespace, in which case there is no separate declaration to parse
        }
    }
}
