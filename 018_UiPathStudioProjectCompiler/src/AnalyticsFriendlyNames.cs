/*
 * Defines one string constant, CompileOperation, whose value matches its name.
 */
namespace UiPath.Studio.ProjectCompiler;

internal static class AnalyticsFriendlyNames
{
    public const string CompileOperation = "CompileOperation";
}
