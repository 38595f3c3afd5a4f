using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Exceptions;

namespace UiPath.ActivityCompiler.Exceptions
{
    class CliArgumentValidationException : UiPathLocalizedException
    {
        /// <summary>
        /// Argument validation errors are always reported under the Initialization category.
        /// </summary>
        private void Init() => Category = Categories.Initialization;
        public CliArgumentValidationException(string message) : base(message) => Init();
        public CliArgumentValidationException(string message, System.Exception exc) : base(message, exc) => Init();
    }
}
