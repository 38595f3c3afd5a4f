// Stand-in for the activities API package: analyzer rules and counters. A rule holds its
// configuration (id, levels, parameters) and the inspection function it was built with; Inspect
// runs that function on one object, a counter's on all objects of its kind.
using System.Diagnostics;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Activities.Api.Analyzer.Rules
{
    public enum RuleScopes
    {
        DevelopmentRule,
        BusinessRule,
        TestAutomationRule
    }

    public interface IParameter
    {
        string Key { get; }
        string LocalizedDisplayName { get; }
        string DefaultValue { get; }
        string ConstraintRegex { get; }
        string Value { get; }
    }

    public class Parameter : IParameter
    {
        public string Key { get; set; }
        public string LocalizedDisplayName { get; set; }
        public string DefaultValue { get; set; }
        public string ConstraintRegex { get; set; }
        /// <summary>The configured value; null until the configuration sets one.</summary>
        public string Value { get; set; }
    }

    public class Rule
    {
        private TraceLevel? _errorLevel;

        public Rule(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Id { get; }
        public string Name { get; }
        public string RecommendationMessage { get; set; }
        public List<string> ApplicableScopes { get; set; } = new List<string>();
        public Dictionary<string, Parameter> Parameters { get; set; } = new Dictionary<string, Parameter>();
        public bool DefaultIsEnabled { get; set; } = true;
        public bool? IsEnabled { get; set; }
        public TraceLevel DefaultErrorLevel { get; set; } = TraceLevel.Warning;

        /// <summary>The configured level, or the default one while none is configured.</summary>
        public TraceLevel ErrorLevel
        {
            get => _errorLevel ?? DefaultErrorLevel;
            set => _errorLevel = value;
        }
    }

    public class Rule<T> : Rule where T : IInspectionObject
    {
        public Rule(string name, string id, Func<T, Rule, InspectionResult> inspector)
            : base(name, id)
        {
            Inspector = inspector;
        }

        public Func<T, Rule, InspectionResult> Inspector { get; }

        public InspectionResult Inspect(T inspectionObject) => Inspector(inspectionObject, this);
    }

    public class Counter
    {
        public Counter(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Id { get; }
        public string Name { get; }
        public bool DefaultIsEnabled { get; set; } = true;
        public bool? IsEnabled { get; set; }
    }

    public class Counter<T> : Counter where T : IInspectionObject
    {
        public Counter(string name, string id, Func<IReadOnlyCollection<T>, Counter, InspectionResult> inspector)
            : base(name, id)
        {
            Inspector = inspector;
        }

        public Func<IReadOnlyCollection<T>, Counter, InspectionResult> Inspector { get; }

        public InspectionResult Inspect(IReadOnlyCollection<T> inspectionObjects) => Inspector(inspectionObjects, this);
    }

    public enum MetadataType
    {
        None,
        Application
    }

    /// <summary>Metadata an analyzer collects about what a project uses (for example applications).</summary>
    public class Metadata
    {
    }

    public class Metadata<T> : Metadata where T : IInspectionObject
    {
    }
}
