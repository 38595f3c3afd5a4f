using System.Diagnostics.CodeAnalysis;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler.Options
{
    [ExcludeFromCodeCoverage]
    public sealed class CompilationToStreamOptions
    {
        public CompilationToStreamOptions() { }

        /// <summary>
        /// Project name, used only if <see cref="DotNetCompilationOptions.IsUnitTesting"/> is enabled,
        /// otherwise, it is ignored
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// C# or VBNet
        /// </summary>
        public string ExpressionLanguage { get; set; }

        /// <summary>
        /// Project version
        /// </summary>
        public string Version { get; set; }
    }
}
