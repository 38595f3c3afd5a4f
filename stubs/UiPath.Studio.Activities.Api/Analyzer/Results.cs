// Stand-in for the activities API package: what an inspection returns, and the message kinds a
// rule reports (plain, about an activity, about a workflow, about a project dependency).
using System.Diagnostics;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Activities.Api.Analyzer.Rules
{
    public class InspectionResult
    {
        public bool HasErrors { get; set; }
        public TraceLevel ErrorLevel { get; set; }
        public string RecommendationMessage { get; set; }
        public IEnumerable<string> Messages { get; set; } = new List<string>();
        public IEnumerable<InspectionMessage> InspectionMessages { get; set; } = new List<InspectionMessage>();
    }

    public class InspectionMessage
    {
        public string Message { get; set; }
    }

    public class ActivityMessage : InspectionMessage
    {
        public string ActivityId { get; set; }
        public string ActivityDisplayName { get; set; }
        /// <summary>The variable or argument the message is about, if any.</summary>
        public IInspectionObject SourceMember { get; set; }
    }

    public class WorkflowMessage : InspectionMessage
    {
        public string DisplayName { get; set; }
        public IInspectionObject SourceMember { get; set; }
    }

    public class ProjectMessage : InspectionMessage
    {
        public IInspectionObject Dependency { get; set; }
    }

    /// <summary>A value of a used application, as written or as an expression.</summary>
    public class UseAplicationResource
    {
        public string Value { get; set; }
        public bool IsExpression { get; set; }
    }

    /// <summary>The metadata an activity reports about the application it opens.</summary>
    public class UseApplicationMessage
    {
        public string ApplicationType { get; set; }
        public UseAplicationResource ExecutablePath { get; set; }
        public UseAplicationResource Url { get; set; }
        public UseAplicationResource Arguments { get; set; }
        public string Version { get; set; }
    }
}
