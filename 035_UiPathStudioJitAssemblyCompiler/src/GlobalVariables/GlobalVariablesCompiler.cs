/*
 * Compiles global variable definitions into an assembly file, leaving source generation and
 * compilation options to a language-specific subclass. Run gets syntax trees from GetSyntaxTrees
 * and resolves the variable types through the assembly container or Type.GetType. It asks the
 * dependency resolver for the assemblies those types and trees need, then emits through
 * RunInternal. If that first build fails with a type-not-found diagnostic, the failure is traced,
 * optionally reported, and retried once against every known shared dependency. A successful emit
 * writes the DLL and queues deletion of every other file in the output directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using UiPath.Project.Extensions;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Project;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    internal abstract class GlobalVariablesCompiler
    {
        private const string UndefinedTypeErrorId = "BC30002";
        /// <summary>
        /// These are the C# (CS0246, CS0234) and Visual Basic (BC30002) diagnostics for a type or
        /// namespace that cannot be found; only they trigger the retry in Run.
        /// </summary>
        private static readonly string[] UndefinedTypeErrorIds = { UndefinedTypeErrorId, "CS0246", "CS0234" };

        private readonly IFileSystem _fileSystem;
        private readonly IAssemblyContainer _assemblyContainer;
        private readonly ITypeDependencyResolver _typeDependencyResolver;
        private readonly ITelemetryProvider _telemetryProvider;
        protected abstract ExpressionLanguage ExpressionLanguage { get; }
        protected abstract string GlobalVariablesTemplate { get; }
        protected abstract string GlobalConstantsTemplate { get; }
        protected abstract IEnumerable<SyntaxTree> GetSyntaxTrees(IEnumerable<GlobalVariableDefinition> globalVariables);
        protected abstract Compilation CreateCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<Assembly> dependencies);
        protected abstract string CreateImportDefinitions(IEnumerable<GlobalVariableDefinition> globalVariables);
        
        /// <summary>
        /// The core library is always referenced, even when the resolver returns no dependencies.
        /// </summary>
        private readonly List<Assembly> _platformAssemblies = new List<Assembly> { typeof(int).Assembly };

        public GlobalVariablesCompiler(
            IFileSystem fileSystem,
            IAssemblyContainer assemblyContainer,
            ITypeDependencyResolver typeDependencyResolver,
            Func<ITelemetryProvider> telemetryProviderFunc)
        {
            _fileSystem = fileSystem;
            _assemblyContainer = assemblyContainer;
            _typeDependencyResolver = typeDependencyResolver;
            // The telemetry factory is invoked once here; a null factory leaves telemetry off.
            _telemetryProvider = telemetryProviderFunc?.Invoke();
        }

        /// <summary>
        /// Emits into memory first, so nothing is written when compilation fails; the default Win32
        /// resources include a version resource. A failure while writing or cleaning is traced and
        /// swallowed, so the returned result reflects only compilation.
        /// </summary>
        protected EmitResult RunInternal(IEnumerable<SyntaxTree> syntaxTrees,
            IEnumerable<Assembly> assemblies,
            string outputDirectory,
            string assemblyName,
            string assemblyPath)
        {
            var compilation = CreateCompilation(assemblyName, syntaxTrees, assemblies);
            using var peStream = new MemoryStream();
            using var win32Stream = compilation.CreateDefaultWin32Resources(versionResource: true, noManifest: false, null, null);

            var emitResult = compilation.Emit(
                peStream,
                win32Resources: win32Stream
            );

            if (emitResult.Success)
            {
                try
                {
                    _fileSystem.File.WriteAllBytes(assemblyPath, peStream.ToArray());
                    // Runs after the write, so the new assembly exists before the other files in
                    // the folder are queued for deletion.
                    GlobalVariablesPathUtils.TryCleanRealAssembliesExcept(_fileSystem, outputDirectory, assemblyPath);
                }
                catch (Exception e)
                {
                    ExceptionMethods.Trace(e);
                }
            }

            return emitResult;
        }

        public bool Run(IEnumerable<GlobalVariableDefinition> globalVariables, string outputDirectory, string assemblyName, out string assemblyPath)
        {
            // The out path is set before compiling, so callers receive it even when Run returns
            // false.
            assemblyPath = Path.Combine(outputDirectory, assemblyName + ".dll");
            var trees = GetSyntaxTrees(globalVariables);
            var globalVariableTypes = globalVariables.Select(gv => GetType(gv.TypeFullyQualifiedName));
            var globalVariablesDependencies = _typeDependencyResolver.GetRequiredDependencies(globalVariableTypes, trees, ExpressionLanguage);

            var emitResult = RunInternal(trees, globalVariablesDependencies, outputDirectory, assemblyName, assemblyPath);

            /*
             * If the build fails AND we cannot resolve a type, then we load dependencies for all shared types to ensure a successful compilation
             */
            if (!emitResult.Success && emitResult.Diagnostics.Any(d => UndefinedTypeErrorIds.Contains(d.Id)))
            {
                // All matching messages are joined with semicolons under the BC30002 prefix,
                // whatever the language, for both the trace and the telemetry event.
                var undefinedTypes = "BC30002: " + string.Join(";", emitResult.Diagnostics.Where(d => UndefinedTypeErrorIds.Contains(d.Id)).Select(d => d.GetMessage()));
                Trace.TraceError(undefinedTypes);
                if (_telemetryProvider is not null)
                {
                    var metrics = new List<(string, object)>
                    {
                        ("UndefinedTypes", undefinedTypes)
                    };
                    _telemetryProvider.FireEvent("GlobalVariablesUnidentifiedTypes", metrics);
                }
                var allKnownSharedDependencies = _typeDependencyResolver.GetAllDependencies();
                // The same trees are reused and only the reference set grows; this second result
                // is final.
                emitResult = RunInternal(trees, allKnownSharedDependencies, outputDirectory, assemblyName, assemblyPath);
            }

            return emitResult.Success;
        }

        /// <summary>
        /// Resolves the type from its stored name, then GetFriendlyTypeName renders it as written
        /// in the given language.
        /// </summary>
        protected string GetTypeFullName(GlobalVariableDefinition variable, ExpressionLanguage language)
        {
            var type = GetType(variable.TypeFullyQualifiedName);
            return type.GetFriendlyTypeName(language);
        }

        /// <summary>
        /// Collects file locations into a set so each assembly file is referenced once.
        /// Dependencies with an empty location, such as in-memory assemblies, are skipped because
        /// CreateFromFile needs a path.
        /// </summary>
        protected IEnumerable<MetadataReference> GetMetadataReferences(IEnumerable<Assembly> dependencies)
        {
            var metadataReferences = new List<MetadataReference>();
            var locations = new HashSet<string>();

            _platformAssemblies.ForEach(dependency => locations.Add(dependency.Location));

            dependencies.ForEach(dependency =>
            {
                if (string.IsNullOrEmpty(dependency.Location))
                {
                    return;
                }

                locations.Add(dependency.Location);
            });

            locations.ForEach(location => metadataReferences.Add(MetadataReference.CreateFromFile(location)));
            return metadataReferences;
        }

        protected string[] GetNamespaces(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var namespaces = new List<string> { "System", "System.Reflection" };
            // Unresolved types give null and are dropped by OfType. For Int32 and DataTable
            // variables, Distinct leaves System, System.Reflection and System.Data.
            var types = globalVariables.Select(gv => GetType(gv.TypeFullyQualifiedName)?.Namespace).OfType<string>();
            namespaces.AddRange(types);

            return namespaces.Distinct().ToArray();
        }

        /// <summary>
        /// The assembly container is tried first, then Type.GetType, which without an
        /// assembly-qualified name searches only the calling assembly and the core library. The
        /// result may be null.
        /// </summary>
        private Type GetType(string fullyQualifiedName) =>
            _assemblyContainer?.GetType(fullyQualifiedName) ?? Type.GetType(fullyQualifiedName);
    }
}
