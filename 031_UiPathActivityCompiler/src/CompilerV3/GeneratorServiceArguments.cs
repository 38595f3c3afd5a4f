/*
 * Pairs the compilation dependencies with a logging scope so that every generator service is
 * constructed from one shared argument object.
 */
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class GeneratorServiceArguments
    {
        public GeneratorServiceArguments(
            CompilationDependencies compilerOptions,
            LoggingScope loggingScope)
        {
            CompilerOptions = compilerOptions;
            LoggingScope = loggingScope;
        }

        internal CompilationDependencies CompilerOptions { get; }
        internal LoggingScope LoggingScope { get; }
    }
}
