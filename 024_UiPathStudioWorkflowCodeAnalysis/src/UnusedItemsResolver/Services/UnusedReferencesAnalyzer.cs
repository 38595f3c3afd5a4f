/*
 * Records, while Roslyn walks each syntax tree, the assembly of every symbol the code binds to,
 * then lists the compilation's references whose assembly was never recorded. Initialize keeps the
 * compilation from the start action and hooks AnalyzeSemanticModel for each tree. That method
 * passes each node's symbol to AddSymbol and, with deep scan, the node's type to AddType. Both end
 * in AddAssembly, which fills the shared concurrent set that UnusedCompilationReferences filters
 * the references against.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace UiPath.Studio.Workflow.CodeAnalysis.UnusedItemsResolver.Services
{
    /// <summary>
    /// Finds the references of a compilation that none of its symbols come from. The symbols named
    /// in the code count; a deep scan also counts their types, base types and interfaces.
    /// Read <see cref="UnusedCompilationReferences"/> after the analyzer ran.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp, LanguageNames.VisualBasic)]
    public sealed class UnusedReferencesAnalyzer : DiagnosticAnalyzer
    {
        private static readonly DiagnosticDescriptor UnusedReference = new(
            "UnusedReference", "Unused reference", "Reference {0} is not used", "Usage", DiagnosticSeverity.Hidden, true);

        private readonly bool _deepScan;
        /// <summary>
        /// Used as a concurrent set: the byte value is ignored, and the symbol comparer makes every
        /// symbol of one assembly the same key. Trees analyzed at the same time can therefore add
        /// to it without locks.
        /// </summary>
        private readonly ConcurrentDictionary<IAssemblySymbol, byte> _usedAssemblies = new(SymbolEqualityComparer.Default);
        /// <summary>
        /// Set by the compilation start action; while it is null, UnusedCompilationReferences
        /// returns an empty dictionary.
        /// </summary>
        private Compilation _compilation;

        public UnusedReferencesAnalyzer(bool deepScan)
        {
            _deepScan = deepScan;
        }

        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => ImmutableArray.Create(UnusedReference);

        /// <summary>
        /// The referenced assemblies the code does not use, by identity.
        /// </summary>
        public IReadOnlyDictionary<AssemblyIdentity, MetadataReference> UnusedCompilationReferences =>
            _compilation is null
                ? new Dictionary<AssemblyIdentity, MetadataReference>()
                : _compilation.References
                    .Select(r => (reference: r, assembly: _compilation.GetAssemblyOrModuleSymbol(r) as IAssemblySymbol))
                    .Where(r => r.assembly != null && !_usedAssemblies.ContainsKey(r.assembly))
                    .GroupBy(r => r.assembly.Identity)
                    .ToDictionary(g => g.Key, g => g.First().reference);

        public override void Initialize(AnalysisContext context)
        {
            // Generated trees are analyzed too, so a reference used only from generated code still
            // counts as used.
            context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.Analyze | GeneratedCodeAnalysisFlags.ReportDiagnostics);
            // Semantic model actions may then run on several trees at once, which is why the used
            // set is a concurrent dictionary.
            context.EnableConcurrentExecution();
            context.RegisterCompilationStartAction(start =>
            {
                // Kept so UnusedCompilationReferences can map each reference to its assembly
                // symbol after the run; a later compilation start overwrites it.
                _compilation = start.Compilation;
                start.RegisterSemanticModelAction(AnalyzeSemanticModel);
            });
        }

        private void AnalyzeSemanticModel(SemanticModelAnalysisContext context)
        {
            var model = context.SemanticModel;
            // Every descendant node is asked for its symbol, not just names; nodes that bind to
            // nothing give null, which AddSymbol ignores.
            foreach (var node in model.SyntaxTree.GetRoot(context.CancellationToken).DescendantNodes())
            {
                var symbol = model.GetSymbolInfo(node, context.CancellationToken).Symbol;
                AddSymbol(symbol);
                if (_deepScan)
                {
                    // Deep scan also records the assembly of the node's type, such as the type of
                    // an expression whose type no name in the code points to.
                    AddType(model.GetTypeInfo(node, context.CancellationToken).Type);
                }
            }
        }

        private void AddSymbol(ISymbol symbol)
        {
            if (symbol is null)
            {
                return;
            }

            // An extension method called in instance form binds to its reduced form; the method it
            // was reduced from is counted instead.
            if (symbol is IMethodSymbol { ReducedFrom: not null } reduced)
            {
                symbol = reduced.ReducedFrom;
            }

            AddAssembly(symbol.ContainingAssembly);
            if (_deepScan)
            {
                // For a type the type itself is walked, for a member its declaring type.
                AddType(symbol as ITypeSymbol ?? symbol.ContainingType);
            }
        }

        private void AddType(ITypeSymbol type)
        {
            // Walks up the base chain, counting at each level the type's own assembly, its
            // directly listed interfaces and its type arguments, but not their bases or nested
            // arguments. For Dictionary<string, List<Foo>>, List's assembly is recorded but Foo's
            // is not.
            for (var current = type; current != null; current = current.BaseType)
            {
                AddAssembly(current.ContainingAssembly);
                foreach (var typeInterface in current.Interfaces)
                {
                    AddAssembly(typeInterface.ContainingAssembly);
                }
                if (current is INamedTypeSymbol named)
                {
                    foreach (var argument in named.TypeArguments)
                    {
                        AddAssembly(argument.ContainingAssembly);
                    }
                }
            }
        }

        private void AddAssembly(IAssemblySymbol assembly)
        {
            if (assembly != null)
            {
                // TryAdd leaves a key that is already present in place, so an assembly seen from
                // many nodes is stored once.
                _usedAssemblies.TryAdd(assembly, 0);
            }
        }
    }
}
