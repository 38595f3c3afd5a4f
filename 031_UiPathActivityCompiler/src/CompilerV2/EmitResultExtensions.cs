/*
 * Builds a compile-error message from an emit result: the message of every diagnostic, warnings
 * and infos included, is passed in order to the logger's FormatErrorList under the localized
 * heading.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Text;
using System.Linq;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public static class EmitResultExtensions
    {
        public static string GetErrorMessage(this EmitResult emitResult, LoggingScope scope)
        {
            var errors = emitResult.Diagnostics.Select(s => s.GetMessage());
            
            return scope.Logger.FormatErrorList(UiPath.ActivityCompiler.Properties.Resources.CodeCompiler_CompileCode_Compile_Errors, errors.ToList());
        }
    }
}
