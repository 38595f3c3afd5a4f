/*
 * Declares code generation over a set of requests for a named project directory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Interfaces
{
    public interface ICodeGenerator
    {
        /// <summary>
        /// The synchronous form takes a LoggingScope.
        /// </summary>
        void Generate(LoggingScope scope, IEnumerable<CodeGenerationRequest> codeGenerationRequests, string projectName, string projectDirectory);
        /// <summary>
        /// The asynchronous form has no scope parameter and takes an optional nullable override
        /// flag.
        /// </summary>
        Task GenerateAsync(IEnumerable<CodeGenerationRequest> codeGenerationRequests, string projectName, string projectDirectory, bool? overrideGenerationCheck = null);
    }
}
