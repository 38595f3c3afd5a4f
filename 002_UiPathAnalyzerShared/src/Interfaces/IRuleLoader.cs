/*
 * Declares access to counters, rules, metadata and Roslyn diagnostic analyzers. Each of counters,
 * rules and metadata can be fetched as a whole list or narrowed to one inspection object type.
 */
using Microsoft.CodeAnalysis.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Analyzer.Shared.Interfaces;

public interface IRuleLoader
{
    IReadOnlyCollection<Counter> GetCounters();
    IReadOnlyCollection<Counter<T>> GetCounters<T>() where T : IInspectionObject;
    IReadOnlyCollection<Rule> GetRules();
    IReadOnlyCollection<Rule<T>> GetRules<T>() where T : IInspectionObject;
    IReadOnlyCollection<Metadata> GetMetadata();
    IReadOnlyCollection<Metadata<T>> GetMetadata<T>() where T : IInspectionObject;
    DiagnosticAnalyzer[] GetCodedRules();
    void LoadRulesAndCounters(string profileKey);
    /// <summary>
    /// The file filter is optional and defaults to null.
    /// </summary>
    void SetAdditionalRuleFolder(string additionalRuleFolder, string fileFilter = null);
}
