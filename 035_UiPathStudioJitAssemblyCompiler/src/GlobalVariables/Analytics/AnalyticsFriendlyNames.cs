/*
 * Analytics label constants, each string equal to its own field name.
 */
namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Analytics;

public static class AnalyticsFriendlyNames
{
    public const string GlobalVariablesUnidentifiedTypes = "GlobalVariablesUnidentifiedTypes";
    public const string UndefinedTypes = "UndefinedTypes";
}
