/*
 * Declares adding a type and rule id, and checking exclusion by assembly-qualified name and rule
 * id.
 */
namespace UiPath.Analyzer.Shared.Service;

interface IAnalyzerExclusionService
{
    void Add(Type type, string ruleId);
    bool IsExcluded(string assemblyQualifiedName, string ruleId);
}
