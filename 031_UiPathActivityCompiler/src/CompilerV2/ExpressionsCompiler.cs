/*
 * Turns the text expressions of workflow activities into compiled assemblies that are held in
 * memory. GetClassForExpressions works on a single ActivityBuilder. It copies the builder into a
 * DynamicActivity, generates expression source with TextExpressionCompiler, and parses that source
 * into a syntax tree together with the assemblies the builder references. CompileExpressions works
 * on activities that are already parsed. Depending on request flags, it emits either one assembly
 * holding every activity's expression tree or one assembly per activity in parallel; each
 * compilation also gets an assembly-info tree and a compilation-flags tree for each activity. The
 * emitted assemblies are gathered in a ConcurrentBag, and ExpressionsCompilationResult wraps that
 * bag to expose file paths and metadata references.
 */
using System.Activities;
using System.Activities.Expressions;
using System.Activities.XamlIntegration;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using UiPath.ActivityCompiler.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using UiPath.ActivityCompiler.ActivityGatherer;
using UiPath.ActivityCompiler.ActivityGeneration;
using UiPath.ActivityCompiler.Constants;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Processors;
using UiPath.ActivityCompiler.ProjectSourceProcessors;
using UiPath.ActivityCompiler.Services;
using UiPath.ActivityCompiler.Sources;
using UiPath.ActivityCompiler.Utils;
using UiPath.ActivitiesMetadata.Model.Resources;
using UiPath.Packaging.E2ETracing;
using UiPath.Studio.CodedWorkflow.Activities.Metadata;
using System.Runtime.CompilerServices;
using UiPath.CodedWorkflows.CompilationGenerator;
using System.Reflection;
using UiPath.WorkflowProcessor.Common;
using UiPath.WorkflowProcessor.Common.AssemblyLoading;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;
using UiPath.Studio.ActivitiesInformation.Models;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;

namespace UiPath.ActivityCompiler.CompilerV2 {
    internal sealed class ExpressionsCompiler {

        private readonly GenerateLibraryRequest _generateLibraryRequest;

        /// <summary>
        /// Appends "_Expressions" to the name, so "Main" becomes "Main_Expressions";
        /// SetExpressionsClassForActivity uses the result as the name of the generated class.
        /// </summary>
        public static string GetClassNameForExpressions(string className) {
            return $"{className}_Expressions";
        }
        /// <summary>
        /// This value is baked as a constant into the flags class of every activity this instance
        /// compiles, so it must be set before CompileExpressions is called.
        /// </summary>
        public bool EnableCurrentDirectoryResolver { get; set; } = true;

        internal ExpressionsCompiler(GenerateLibraryRequest generateLibraryRequest) {
            _generateLibraryRequest = generateLibraryRequest;
        }

        /// <summary>
        /// Produces the parsed source of one activity's expressions class plus the assemblies it
        /// references; nothing is compiled or emitted here.
        /// </summary>
        public static (SyntaxTree, IEnumerable<Assembly>) GetClassForExpressions(
            GenerateActivityRequest request
        ) {
            ActivityBuilder activityBuilder = request.ActivityBuilder;
            // TextExpressionCompiler works on an Activity, so the builder's implementation and
            // properties are carried over into a DynamicActivity first.
            DynamicActivity dynamicActivity = new DynamicActivity {
                Implementation = () => activityBuilder.Implementation
            };
            foreach (DynamicActivityProperty property in activityBuilder.Properties) {
                dynamicActivity.Properties.Add(property);
            }
            // The namespaces and assembly references attached to the builder are copied across so
            // the source generator sees the same imports as the builder.
            TextExpression.SetNamespacesForImplementation(
                dynamicActivity,
                TextExpression.GetNamespacesForImplementation(activityBuilder)
            );
            TextExpression.SetReferencesForImplementation(
                dynamicActivity,
                TextExpression.GetReferencesForImplementation(activityBuilder)
            );

            using StringWriter textWriter = new StringWriter();
            SetExpressionsClassForActivity(textWriter, dynamicActivity, request);
            // The parser is chosen by request.ExpressionsLanguage, so the tree matches the
            // language the source was generated in.
            SyntaxTree syntaxTree = CompilerService
                .GetCompilerFor(request.ExpressionsLanguage)
                .ParseSyntaxTree(SourceText.From(textWriter.ToString()));

            IEnumerable<Assembly> referencedAssemblies = TextExpressionUtils
                .GetReferencesForImplementation(activityBuilder)
                .EnsureAssembliesFromAssemblyReferences(request.UseImplicitAssemblyRefs);
            return (syntaxTree, referencedAssemblies);
        }

        /// <summary>
        /// Compile the expressions from the provided Activities and generate an assembly to contain any expressions found.
        /// </summary>
        /// <param name="parsedActivities">Activities from the package to compile.</param>
        /// <param name="compileReferences">Assembly references to use for compilation.</param>
        /// <param name="scope">Logging scope.</param>
        /// <param name="compileOut">List of assemblies.</param>
        /// <returns>Compilation result of the expressions.</returns>
        public ExpressionsCompilationResult CompileExpressions(
            IEnumerable<IParsedActivity> parsedActivities, 
            IEnumerable<MetadataReference> compileReferences, 
            LoggingScope scope, 
            ref List<CompiledAssemblyInfo>? compileOut) {
            // The tracing span ends when the method returns, whichever branch is taken.
            using var _ = E2ETracing.Tracer.TraceActivity();

            // The bag is created before the flag check, so a disabled compile returns an empty
            // result rather than null.
            ConcurrentBag<CompiledAssemblyInfo> compiledExpressionAssemblies = new ConcurrentBag<CompiledAssemblyInfo>();

            if (!this._generateLibraryRequest.CompileExpressions) {
                return new ExpressionsCompilationResult(compiledExpressionAssemblies);
            }

            if (this._generateLibraryRequest.CompileAllExpressionsToSingleAssembly) {
                CompileExpressionsToSingleAssembly(parsedActivities, compileReferences, scope, ref compileOut, compiledExpressionAssemblies);
            } else {
                CompileExpressionsToDedicatedAssemblies(parsedActivities, compileReferences, scope, ref compileOut, compiledExpressionAssemblies);
            }

            return new ExpressionsCompilationResult(compiledExpressionAssemblies);
        }

        /// <summary>
        /// Builds a single tree list: one assembly-info tree, then for each activity its expression
        /// tree and a flags class in a namespace derived from the activity's type name. All of it
        /// is emitted as ExpressionsLibraryName with a logged total of 1.
        /// </summary>
        private void CompileExpressionsToSingleAssembly(IEnumerable<IParsedActivity> parsedActivities, IEnumerable<MetadataReference> compileReferences, LoggingScope scope, ref List<CompiledAssemblyInfo>? compileOut, ConcurrentBag<CompiledAssemblyInfo> compiledExpressionAssemblies) {
            CompiledAssemblyInfo? compiledAssemblyInfo = null;
            LoggingManager.ExecuteExpressionsCompiler(scope, (LoggingScope _) => {
                List<SyntaxTree> expressionsSyntaxTrees = new List<SyntaxTree>() {
                                AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(_generateLibraryRequest.AssemblyVersion, _generateLibraryRequest.ExpressionsLanguage)
                            };
                foreach (IParsedActivity activity in parsedActivities) {
                    // Giving each tree the activity's relative path ties compiler diagnostics to
                    // that workflow file.
                    expressionsSyntaxTrees.Add(activity.ExpressionsTree.WithFilePath(activity.RelativePath));
                    expressionsSyntaxTrees.Add(GenerateCompilationFlagsClass(EnableCurrentDirectoryResolver, activity.TypeName));
                }

                compiledAssemblyInfo = EmitAssembly(_generateLibraryRequest.ExpressionsLibraryName, expressionsSyntaxTrees, compileReferences, scope);
                compiledExpressionAssemblies.Add(compiledAssemblyInfo);
            },
            total: 1,
            path: _generateLibraryRequest.ExpressionsLibraryName,
            logIndex: 1);
            // In this mode the assembly is always added to compileOut, whatever
            // FlushAssembliesEagerly says. The value comes from the callback above.
            compileOut.Add(compiledAssemblyInfo!);
        }

        private void CompileExpressionsToDedicatedAssemblies(IEnumerable<IParsedActivity> parsedActivities, IEnumerable<MetadataReference> compileReferences, LoggingScope scope, ref List<CompiledAssemblyInfo>? compileOut, ConcurrentBag<CompiledAssemblyInfo> compiledExpressionAssemblies) {
            // The count is taken up front only for progress logging. Parallel.ForEach gives a
            // zero-based index, so the third activity has index 2 and logIndex 3.
            var total = parsedActivities.Count();
            // NOTE: if we are to have a constant memory footprint instead of linear we need to use a generator instead of a ConcurrentBag here
            Parallel.ForEach(parsedActivities, (activity, _, index) => {
                var expressionAssemblyInfo = CompileActivityExpressions(activity, compileReferences, scope, total, (int)index + 1);
                // ConcurrentBag allows adds from parallel workers, but it keeps no order, so the
                // result does not follow the order of parsedActivities.
                compiledExpressionAssemblies.Add(expressionAssemblyInfo!);

                // With eager flushing, each assembly is written as soon as it is built, but it
                // still stays in the bag so the result can expose its references and paths.
                if (_generateLibraryRequest.FlushAssembliesEagerly) {
                    Compiler.ExecuteCompilerAssemblyWriter(scope, expressionAssemblyInfo);
                }
            });

            if (!_generateLibraryRequest.FlushAssembliesEagerly) {
                // inline assemblies in the output assemblies only if we did not flush them eagerly
                compileOut.AddRange(compiledExpressionAssemblies);
            }
        }

        /// <summary>
        /// Compiles one activity's expressions into its own assembly and returns the info that the
        /// logging callback assigned.
        /// </summary>
        private CompiledAssemblyInfo? CompileActivityExpressions(IParsedActivity activity, IEnumerable<MetadataReference> compileReferences, LoggingScope scope, int total, int logIndex) {
            CompiledAssemblyInfo? compiledAssemblyInfo = null;
            LoggingManager.ExecuteExpressionsCompiler(
                scope,
                (LoggingScope expressionCompilerScope) => {
                    var assemblyInfoTree = AssemblyInfoFactory.GenerateAssemblyInfoSyntaxTree(_generateLibraryRequest.AssemblyVersion, _generateLibraryRequest.ExpressionsLanguage);
                    var expressionsSyntaxTrees = new [] { assemblyInfoTree, activity.ExpressionsTree.WithFilePath(activity.RelativePath), GenerateCompilationFlagsClass(EnableCurrentDirectoryResolver, activity.TypeName) };
                    // Split compilation derives the name from the library name and the activity's
                    // relative path. Otherwise the name is ExpressionsLibraryName, "_" and the
                    // activity object's hash code, for example "Lib_Expressions_12345678".
                    var assemblyName = _generateLibraryRequest.IsSplitCompilation
                        ? AssemblyNamingUtils.GetExpressionsAssemblyShortName(_generateLibraryRequest.LibraryName, activity.RelativePath)
                        : _generateLibraryRequest.ExpressionsLibraryName + "_" + activity.GetHashCode();
                    compiledAssemblyInfo = EmitAssembly(assemblyName, expressionsSyntaxTrees, compileReferences, expressionCompilerScope);
                },
                total: total,
                path: activity.RelativePath,
                logIndex: logIndex);
            return compiledAssemblyInfo;
        }

        /// <summary>
        /// Compiles the trees with the compiler for the request's language and emits the IL into a
        /// MemoryStream with no resources. The returned info pairs the stream with the path
        /// OutputFolder/assemblyName.dll; no file is written here, and the stream stays open
        /// because ExpressionsCompilationResult reads it later.
        /// </summary>
        private CompiledAssemblyInfo EmitAssembly(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<MetadataReference> compileReferences, LoggingScope loggingScope) {
            var ilCompilerService = CompilerService.GetCompilerFor(_generateLibraryRequest.ExpressionsLanguage);
            var expressionsAssembly = ilCompilerService.GetCompilation(assemblyName, syntaxTrees, compileReferences, false);
            var ms = new MemoryStream();
            ilCompilerService.Emit(ms, expressionsAssembly, Enumerable.Empty<ResourceDescription>(), loggingScope);
            return new CompiledAssemblyInfo(Path.Combine(_generateLibraryRequest.OutputFolder, assemblyName + ".dll"), ms);
        }

        /// <summary>
        /// Generates a tiny module or static class that holds one boolean constant, which
        /// expressions code can read for this activity. For example, true is written as "True" in
        /// VB and "true" in C#.
        /// </summary>
        private SyntaxTree GenerateCompilationFlagsClass(bool enableCurrentDirectoryWrapper, string activityTypeName) {
            var code = $$"""

                Namespace {{UiPath.ActivityCompiler.Constants.NamingConventions.CompileFlagsNamespace(activityTypeName)}}
                    Public Module {{NamingConventions.CompilationFlags}}
                        Public Const {{NamingConventions.EnableCurrentDirectoryWrapper}} As Boolean = {{(enableCurrentDirectoryWrapper ? "True" : "False")}}
                    End Module
                End Namespace
                """;

            var csharpCode = $$"""

                namespace {{UiPath.ActivityCompiler.Constants.NamingConventions.CompileFlagsNamespace(activityTypeName)}} { public static class {{NamingConventions.CompilationFlags}} { public const bool {{NamingConventions.EnableCurrentDirectoryWrapper}} = {{(enableCurrentDirectoryWrapper ? "true" : "false")}}; } }
                """;

            // Only the exact string "VB" selects the Visual Basic parser; any other value,
            // including null, gets the C# source.
            return _generateLibraryRequest.ExpressionsLanguage == "VB"
                ? Microsoft.CodeAnalysis.VisualBasic.SyntaxFactory.ParseSyntaxTree(code)
                : Microsoft.CodeAnalysis.CSharp.SyntaxFactory.ParseSyntaxTree(csharpCode);
        }

        /// <summary>
        /// Generate compilable code for TextExpressions.
        /// </summary>
        /// <param name="textWriter">Text writer to use when creating the expressions code.</param>
        /// <param name="dynamicActivity">Dynamic activity to use in the TextExpression translation.</param>
        /// <param name="request">The activity request.</param>
        private static void SetExpressionsClassForActivity(TextWriter textWriter, Activity dynamicActivity, GenerateActivityRequest request) {
            // The settings ask for a standalone, non-partial class built from the activity's
            // implementation, with source generated unconditionally and no root namespace.
            TextExpressionCompilerSettings settings = new TextExpressionCompilerSettings {
                Activity = dynamicActivity,
                Language = request.ExpressionsLanguage,
                ActivityName = GetClassNameForExpressions(request.ClassName),
                ActivityNamespace = request.GetOrAddExpressionNamespace(),
                RootNamespace = null,
                GenerateAsPartialClass = false,
                AlwaysGenerateSource = true,
                ForImplementation = true
            };
            new TextExpressionCompiler(settings).GenerateSource(textWriter);
        }
    }

    /// <summary>
    /// Exposes the assemblies emitted by CompileExpressions. It holds the same bag instance that
    /// the compile methods filled.
    /// </summary>
    internal sealed class ExpressionsCompilationResult {
        private readonly ConcurrentBag<CompiledAssemblyInfo> _compiledExpressionAssemblies;
        private readonly Lazy<IEnumerable<PortableExecutableReference>> _cachedPERefs;

        internal ExpressionsCompilationResult(ConcurrentBag<CompiledAssemblyInfo> compiledExpressionAssemblies) {
            _compiledExpressionAssemblies = compiledExpressionAssemblies;
            // The references are built once, on the first call to GetCompiledExpressionsPERefs,
            // from whatever the bag holds at that moment. Assemblies added to the bag after that
            // call are not reflected.
            _cachedPERefs = new Lazy<IEnumerable<PortableExecutableReference>>(() => {
                return _compiledExpressionAssemblies.Select(ca => {
                    // ToArray copies the stream's whole contents whatever its current position, so
                    // each reference gets its own copy of the image.
                    return MetadataReference.CreateFromImage(ca.AssemblyStream.ToArray());
                }).ToList();
            });
        }

        public IEnumerable<PortableExecutableReference> GetCompiledExpressionsPERefs() {
            return _cachedPERefs.Value;
        }

        public IEnumerable<string> GetAssemblyFilePaths() {
            // This is a deferred query over the bag, so it is evaluated again on each enumeration
            // and is not cached.
            return _compiledExpressionAssemblies.Select(ca => ca.AssemblyFilePath);
        }
    }
}
