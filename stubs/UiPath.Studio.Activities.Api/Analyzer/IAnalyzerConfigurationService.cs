// Stand-in for the activities API package: the analyzer configuration that activity packages
// register their rules, counters and metadata with.
using System.Reflection;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Activities.Api.Analyzer
{
    public interface IAnalyzerConfigurationService
    {
        void AddRule<T>(Rule<T> rule) where T : IInspectionObject;

        void AddCounter<T>(Counter<T> counter) where T : IInspectionObject;

        void AddMetadata<T>(Metadata<T> metadata) where T : IInspectionObject;

        /// <summary>
        /// Whether the object is excluded from the rule or counter. The service that keeps the
        /// exclusions answers through its own public IsExcluded(element, id) taking the object's
        /// model type, which this package does not know.
        /// </summary>
        bool IsExcluded(IInspectionObject inspectionObject, string ruleOrCounterId)
        {
            var method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m =>
                m.Name == nameof(IsExcluded) && m.ReturnType == typeof(bool) &&
                m.GetParameters() is { Length: 2 } p && p[1].ParameterType == typeof(string) &&
                p[0].ParameterType != typeof(IInspectionObject) &&
                (inspectionObject == null || p[0].ParameterType.IsInstanceOfType(inspectionObject)));
            return method != null && (bool)method.Invoke(this, new object[] { inspectionObject, ruleOrCounterId });
        }
    }
}
