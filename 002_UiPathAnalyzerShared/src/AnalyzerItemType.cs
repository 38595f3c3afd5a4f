/*
 * Item kinds the analyzer distinguishes, numbered from zero in declaration order.
 */
namespace UiPath.Analyzer.Shared
{
    public enum AnalyzerItemType
    {
        Activity,
        Property,
        Variable,
        Argument,
        Dependency
    }
}
