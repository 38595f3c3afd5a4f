/*
 * Builds one error text from Roslyn compile diagnostics: it keeps only error-severity entries,
 * formats each one, and passes the list to the scope's logger under a heading that names the scope
 * document when one is set. The two public overloads share this logic; one reads the diagnostics
 * from an emit result, the other takes an array directly.
 */
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler;

internal static class EmitResultExtensions
{
    public static string GetErrorMessage(this EmitResult emitResult, LoggingScope scope)
    {
        var errorMessages = emitResult.Diagnostics.Where(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error)
            .Select(FormatDiagnostic);

        // When Options is null or has no document file name, the generic heading is used instead
        // of the one that names the file.
        return !string.IsNullOrEmpty(scope.Options?.ScopeDocumentFileName)
            ? scope.Logger.FormatErrorList(
                    string.Format(Resources.CodeCompiler_CompileCode_Compile_Errors_With_FileName,
                        scope.Options.ScopeDocumentFileName), errorMessages.ToList())
            : scope.Logger.FormatErrorList(Resources.CodeCompiler_CompileCode_Compile_Errors, errorMessages.ToList());
    }

    public static string GetErrorMessage(this Diagnostic[] diagnostics, LoggingScope scope)
    {
        var errorMessages = diagnostics.Where(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error)
            .Select(FormatDiagnostic);

        return !string.IsNullOrEmpty(scope.Options?.ScopeDocumentFileName)
            ? scope.Logger.FormatErrorList(
                    string.Format(Resources.CodeCompiler_CompileCode_Compile_Errors_With_FileName,
                        scope.Options.ScopeDocumentFileName), errorMessages.ToList())
            : scope.Logger.FormatErrorList(Resources.CodeCompiler_CompileCode_Compile_Errors, errorMessages.ToList());
    }

    private static string FormatDiagnostic(Diagnostic diagnostic)
    {
        var filePath = diagnostic.Location.GetLineSpan().Path;
        
        // A diagnostic with no path, or whose path does not end in .xaml (case-insensitive), keeps
        // Roslyn's default formatting.
        if (string.IsNullOrEmpty(filePath) || !filePath.EndsWith(".xaml", System.StringComparison.OrdinalIgnoreCase))
        {
            return diagnostic.ToString();
        }

        // For .xaml paths the text is built without a line position, so an error becomes
        // "Main.xaml: error CS0103: message".
        var severity = diagnostic.Severity.ToString().ToLowerInvariant();
        var message = diagnostic.GetMessage();
        
        return !string.IsNullOrEmpty(filePath) 
            ? $"{filePath}: {severity} {diagnostic.Id}: {message}" 
            : $"{severity} {diagnostic.Id}: {message}";
    }
}
