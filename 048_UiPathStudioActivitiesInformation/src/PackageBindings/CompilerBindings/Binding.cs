using System.Collections.Generic;

namespace UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings
{
    public enum BindingType
    {
        Connection,
        Property,
        Container,
        Collection,
        ScalarResource
    }

    /// <summary>
    /// A binding as the compiler turns it into arguments of the compiled workflow: the name of the
    /// generated argument, the activities that use it, the properties it sets and its sub-bindings.
    /// </summary>
    public class Binding
    {
        public Binding()
        {
        }

        public Binding(
            string generatedName,
            BindingType type,
            List<string> activityIds,
            List<InvokedActivityBinding> invokedActivities,
            Dictionary<string, BindingProperty> value,
            Dictionary<string, string> metadata,
            List<Binding> subBindings)
        {
            GeneratedName = generatedName;
            Type = type;
            ActivityIds = activityIds ?? new();
            InvokedActivitiesDictionary = invokedActivities ?? new();
            Value = value ?? new();
            Metadata = metadata ?? new();
            SubBindings = subBindings ?? new();
        }

        public string GeneratedName { get; set; }

        public BindingType Type { get; set; }

        public List<string> ActivityIds { get; set; } = new();

        /// <summary>For a binding that comes from an invoked workflow: the invoking activity and the argument it passes the binding through.</summary>
        public List<InvokedActivityBinding> InvokedActivitiesDictionary { get; set; } = new();

        public Dictionary<string, BindingProperty> Value { get; set; } = new();

        public Dictionary<string, string> Metadata { get; set; } = new();

        public List<Binding> SubBindings { get; set; } = new();
    }

    public record BindingProperty(
        string GeneratedName,
        string PropertyName,
        string MappedPropertyName,
        string DefaultValue,
        bool IsExpression,
        string DisplayName,
        string Description);

    public record InvokedActivityBinding(string ActivityId, string InvokedPropertyName);

    /// <summary>The bindings of one workflow of the project.</summary>
    public record WorkflowBindings(string RelativePath, IEnumerable<Binding> Bindings);
}
