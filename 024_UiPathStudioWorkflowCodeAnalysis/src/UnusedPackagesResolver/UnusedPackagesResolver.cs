/*
 * Finds which packages a project leaves unused by compiling workflow expressions and code source
 * files with Roslyn, running an analyzer that reports unused compilation references, and treating
 * every other referenced assembly name as used. GetUnusedPackages maps each package to the simple
 * names of its assemblies, runs both analyses and keeps the packages whose name and assembly names
 * are all absent from the used set. Workflow analysis gathers expression scopes, imported
 * namespaces and activity-type assemblies in parallel, then compiles in the project's expression
 * language. Code source files are parsed and compiled as C#. Cancellation is checked between
 * stages, and a cancelled run yields null.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Contracts.CodeAnalysis;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.CodeAnalysis.CodeAnalysis;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedItemsResolver.Services;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.Models;

namespace UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver
{
    public sealed class UnusedPackagesResolver : IUnusedPackagesResolver, IWorkflowReferencesAnalyzer
    {
        /// <summary>
        /// Namespaces left out of the unavailable-namespace report even when the compiler flags
        /// them.
        /// </summary>
        private static readonly HashSet<string> _whiteListedNamespaces = new List<string>
        {
            "GlobalVariablesNamespace",
            "GlobalConstantsNamespace"
        }.ToHashSet();

        public async Task<List<PackageWithDependencies>> GetUnusedPackages(IReadOnlyCollection<IWorkflowModel> workflows, IReadOnlyCollection<ICodeSourceFileModel> codeSourceFiles, IReadOnlyCollection<PackageWithDependencies> packages, CancellationToken cancellationToken)
        {
            // A package with null Assemblies, or with no resolvable names, gets an empty set, so
            // only a match on its own package name can mark it used.
            var assemblyDictionary = packages.ToDictionary(t => t, t => t.Assemblies?.Select(a => AssemblyUtils.GetAssemblyName(a)?.Name).Where(n => n is not null).ToHashSet() ?? new HashSet<string>());

            // A null assembly list makes the analysis reference the current AppDomain's
            // non-dynamic assemblies; deepScan false skips the unavailable-namespace pass.
            var workflowsAnalysisResult = await AnalyzeReferencedAssemblies(workflows, null, deepScan: false, cancellationToken);
            var codeSourceFilesAnalysisResult = await AnalyzeReferencedAssemblies(codeSourceFiles, null, cancellationToken);

            // If only one analysis returns null, the other's references alone decide which
            // packages count as used.
            if ((workflowsAnalysisResult is null
                 && codeSourceFilesAnalysisResult is null)
                || cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // For example, workflows using {A, B} and code files using {B, C} give A, B, B, C; the
            // duplicate is harmless because the list is only searched.
            var assembliesUsedByActivities = (workflowsAnalysisResult?.UsedAssembliesReferences ?? new List<string>()).Concat(codeSourceFilesAnalysisResult?.UsedAssembliesReferences ?? new List<string>());

            return GetUnusedPackages(assemblyDictionary, assembliesUsedByActivities);
        }

        /// <summary>
        /// Single-workflow entry point that runs with deepScan true, so the result also carries
        /// unavailable namespaces.
        /// </summary>
        public Task<ReferencesAnalyzeResult> AnalyzeReferencedAssemblies(IWorkflowModel workflow, IEnumerable<System.Reflection.Assembly> allReferencedAssemblies, CancellationToken cancellationToken)
        {
            return AnalyzeReferencedAssemblies(new[] { workflow }, allReferencedAssemblies, true, cancellationToken);
        }

        private async Task<ReferencesAnalyzeResult> AnalyzeReferencedAssemblies(IReadOnlyCollection<IWorkflowModel> workflows, IEnumerable<System.Reflection.Assembly> assemblies, bool deepScan, CancellationToken cancellationToken)
        {
            // Dictionaries with byte values act as thread-safe sets, because the Parallel.ForEach
            // body writes to them from several threads.
            var namespaces = new ConcurrentDictionary<string, byte>();
            var rootScopes = new ConcurrentBag<ExpressionsInScope>();
            var activityTypesAssemblies = new ConcurrentDictionary<string, byte>();

            var assemblyNames = (assemblies?.Select(a => a.FullName) ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.FullName));

            // Parallel.ForEach blocks until all iterations finish; cancellation only makes the
            // remaining iterations return early.
            Parallel.ForEach(workflows, workflowModel =>
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // A workflow with no root scope adds no expressions, but its namespaces and
                // activity assemblies are still collected.
                var rootScope = WorkflowTreeBuilder.GetRootScope(workflowModel.Root, null, workflowModel.Arguments);
                if (rootScope is not null)
                {
                    rootScopes.Add(rootScope);
                }

                AddRange(namespaces, workflowModel.ImportedNamespaces);
                // Assemblies of the types each activity's type uses are recorded so they can be
                // subtracted from the unused references, keeping them counted as used even when no
                // expression mentions them.
                GetActivitiesRecursively(workflowModel.Root).ForEach(a =>
                {
                   AddRange(activityTypesAssemblies, GetAssembliesFromActivityType(a));
                });
            });

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // The language comes from the first workflow's project; an empty collection gives a
            // null project and therefore Visual Basic.
            var project = workflows.FirstOrDefault()?.Project;

            var language = GetProjectLanguage(project);

            var analyzer = new UnusedReferencesAnalyzer(deepScan);
            var compilation = ExpressionCompilerFactory.GetIExpressionCompiler(language)
                .Compile(rootScopes, namespaces.Keys, assemblyNames)
                .WithAnalyzers(new List<DiagnosticAnalyzer> { analyzer }.ToImmutableArray<DiagnosticAnalyzer>());

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var compilationAssemblies = compilation.Compilation.ReferencedAssemblyNames.Select(a => a.Name);

            // The returned diagnostics are ignored; this call runs the analyzer, which fills
            // UnusedCompilationReferences, so it must come before that property is read.
            await compilation.GetAnalyzerDiagnosticsAsync(cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var unusedReferences = analyzer.UnusedCompilationReferences
                .Select(r => r.Key.Name).Except(activityTypesAssemblies.Keys);

            return new ReferencesAnalyzeResult
            {
                UsedAssembliesReferences = GetUsedReferences(compilationAssemblies, unusedReferences, language),
                UnavailableNamespaces = deepScan ? GetUnavailableNamespaces(compilation.Compilation, language) : null
            };
        }

        /// <summary>
        /// Unlike the workflow overload, this builds no scopes, keeps no activity assemblies,
        /// always uses C# and never reports unavailable namespaces.
        /// </summary>
        private async Task<ReferencesAnalyzeResult> AnalyzeReferencedAssemblies(IReadOnlyCollection<ICodeSourceFileModel> codeSourceFiles, IEnumerable<System.Reflection.Assembly> assemblies, CancellationToken cancellationToken)
        {
            var assemblyNames = (assemblies?.Select(a => a.FullName) ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.FullName));

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var analyzer = new UnusedReferencesAnalyzer(deepScan: false);

            var compilation = Compile(GetSyntaxTrees(codeSourceFiles), assemblyNames)
                .WithAnalyzers(new List<DiagnosticAnalyzer> { analyzer }.ToImmutableArray<DiagnosticAnalyzer>());

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var compilationAssemblies = compilation.Compilation.ReferencedAssemblyNames.Select(a => a.Name);

            await compilation.GetAnalyzerDiagnosticsAsync(cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var unusedReferences = analyzer.UnusedCompilationReferences.Select(r => r.Key.Name);

            return new ReferencesAnalyzeResult
            {
                UsedAssembliesReferences = GetUsedReferences(compilationAssemblies, unusedReferences, ExpressionLanguage.CSharp),
                UnavailableNamespaces = null
            };
        }

        private static ExpressionLanguage GetProjectLanguage(IProjectSummary project)
        {
            // A null project or any language string other than the C# enum name selects Visual
            // Basic.
            return project?.ExpressionLanguage == ExpressionLanguage.CSharp.ToString()
                ? ExpressionLanguage.CSharp
                : ExpressionLanguage.VisualBasic;
        }

        private IReadOnlyCollection<string> GetUnavailableNamespaces(Compilation compilation, ExpressionLanguage language)
        {
            var diagnostics = compilation.GetDiagnostics();
            // Diagnostic spans are read against the text of the first syntax tree.
            var code = compilation.SyntaxTrees.First().GetText().ToString();

            string GetExpressionDiagnostics(Diagnostic d)
            {
                return GetExpressionText(code, d.Location);
            }

            string GetExpressionText(string text, Location location)
            {
                // For Visual Basic the exact diagnostic span is the namespace text.
                if (language == ExpressionLanguage.VisualBasic)
                {
                    return text.Substring(location.SourceSpan.Start, location.SourceSpan.End - location.SourceSpan.Start);
                }

                // For C# the text runs from after the last space before the diagnostic up to the
                // next semicolon; in "using Foo.Bar;" with the error at index 6, the space is at 5
                // and the semicolon at 13, giving "Foo.Bar".
                var lastIndexOfALine = text.LastIndexOf(
                    " ", location.SourceSpan.Start);
                var closeLineIndex = text.IndexOf(
                    ";", location.SourceSpan.Start);
                int startPosition = lastIndexOfALine + 1;
                return text.Substring(startPosition,
                    closeLineIndex - startPosition);
            }

            // Only diagnostics whose ids are in NamespaceErrorIds count; Except also drops
            // duplicate namespaces.
            return diagnostics
                .Where(d => AnalyzerIds.NamespaceErrorIds.Contains(d.Id))
                .Select(GetExpressionDiagnostics)
                .Except(_whiteListedNamespaces)
                .ToList();
        }

        /// <summary>
        /// Returns the packages not matched by any used assembly name, in the dictionary's
        /// enumeration order.
        /// </summary>
        public static List<PackageWithDependencies> GetUnusedPackages(
            Dictionary<PackageWithDependencies, HashSet<string>> assemblyDictionary,
            IEnumerable<string> assembliesUsedByActivities)
        {
            // A package is used when its own name is in the used list or any used name is in its
            // assembly set; package P with {P.Core} is used if P.Core appears.
            bool IsUsed(PackageWithDependencies topLevelDependency, HashSet<string> dependencies, IEnumerable<string> assembliesUsedByActivities)
            {
                if (assembliesUsedByActivities.Contains(topLevelDependency.Name))
                    return true;

                return assembliesUsedByActivities.Any(dependencies.Contains);
            }

            return assemblyDictionary.Where(package => !IsUsed(package.Key, package.Value, assembliesUsedByActivities))
                .Select(package => package.Key)
                .ToList();
        }

        private static IReadOnlyCollection<string> GetUsedReferences(IEnumerable<string> assemblies,
            IEnumerable<string> unusedReferences, ExpressionLanguage expressionLanguage)
        {
            // Under Visual Basic the System assembly is never reported as used.
            if (expressionLanguage == ExpressionLanguage.VisualBasic)
                assemblies = assemblies.Except(new[] { "System" });
            // Except has set semantics, so the result holds each used name once.
            return assemblies.Except(unusedReferences).ToList();
        }

        private static IEnumerable<string> GetAssembliesFromActivityType(IActivityModel a)
        {
            // Failures while resolving an activity's types are traced and treated as no
            // assemblies, so the exception does not propagate out of the parallel scan.
            try
            {
                return a.Type.GetTypeSafe().GetUsedTypes().Select(t => t.Assembly.GetName().Name);
            }
            catch (Exception e)
            {
                e.Trace();
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Lazy depth-first pre-order walk including the root; a null root yields nothing and null
        /// Children ends that branch.
        /// </summary>
        private IEnumerable<IActivityModel> GetActivitiesRecursively(IActivityModel root)
        {
            if (root is null)
            {
                yield break;
            }

            yield return root;
            if (root.Children is null)
            {
                yield break;
            }

            foreach (var child in root.Children)
            {
                var descendants = GetActivitiesRecursively(child);
                foreach (var descendant in descendants)
                    yield return descendant;
            }
        }

        /// <summary>
        /// A null sequence adds nothing, and TryAdd silently skips items already present.
        /// </summary>
        private static void AddRange<T>(ConcurrentDictionary<T, byte> dictionary, IEnumerable<T> value)
        {
            if (value is null)
                return;
            foreach (T item in value)
                dictionary.TryAdd(item, 0);
        }

        private static IEnumerable<SyntaxTree> GetSyntaxTrees(IEnumerable<ICodeSourceFileModel> codeSourceFiles)
        {
            var syntaxTrees = new List<SyntaxTree>();
            foreach (var expression in codeSourceFiles ?? Array.Empty<ICodeSourceFileModel>())
            {
                // Each source file becomes its own syntax tree with an empty path.
                var tree = CSharpSyntaxTree.ParseText(expression.SourceCode, path: "");
                syntaxTrees.Add(tree);
            }

            return syntaxTrees;
        }

        private static Compilation Compile(IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<string> assemblyNames)
        {
            // Builds a release-mode library compilation; the desktop identity comparer governs how
            // referenced assembly identities are unified.
            var options = new CSharpCompilationOptions(
                outputKind: OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release
            ).WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);

            return
                CSharpCompilation
                    .Create("CodedWorkflowsValidation")
                    .WithOptions(options)
                    .AddReferences(MetadataHelper.GetMetadataReferences(assemblyNames.Append(typeof(object).Assembly.GetName().Name)))
                    .AddSyntaxTrees(syntaxTrees);
        }
    }
}
