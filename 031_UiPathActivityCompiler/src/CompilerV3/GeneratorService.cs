/*
 * Base for all generator services. It unpacks the shared arguments into the compilation
 * dependencies and the logging scope, and exposes derived views of those options to subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal abstract class GeneratorService
    {
        private readonly CompilationDependencies _compilerOptions;
        private bool? _hasViewModelSuport;
        protected readonly LoggingScope _loggingScope;

        protected GeneratorService(GeneratorServiceArguments generatorServiceArguments)
        {
            _compilerOptions = generatorServiceArguments.CompilerOptions;
            _loggingScope = generatorServiceArguments.LoggingScope;
        }

        protected CompilationOptions CompilationOptions => _compilerOptions.CompilationOptions;

        protected IEnumerable<KeyValuePair<string, Assembly>> FixedAssemblies => _compilerOptions.FixedAssemblies;
        protected string LibraryName => CompilationOptions.LibraryName!;

        /// <summary>
        /// A null source file list is treated as empty.
        /// </summary>
        protected IEnumerable<string> SourceFiles => _compilerOptions.CompilationOptions.SourceFiles ?? [];

        protected bool HasViewModelsSupport
        {
            get
            {
                // Evaluated lazily on first access and cached. Support means some fixed assembly's
                // simple name is exactly "System.Activities.ViewModels".
                _hasViewModelSuport ??= FixedAssemblies.Any(a => a.Value.GetName().Name == "System.Activities.ViewModels");

                return _hasViewModelSuport.Value;
            }
        }
    }
}
