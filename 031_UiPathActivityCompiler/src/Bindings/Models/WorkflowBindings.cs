/*
 * Records of bindings grouped by workflow relative path, each naming an activity, property and
 * default value, as a connection or property.
 */
using System.Collections.Generic;

namespace UiPath.ActivityCompiler.Bindings.Models
{
    public record WorkflowBindings(string RelativePath, IEnumerable<Binding> Bindings);

    public record Binding(BindingType Type, string ActivityId, string PropertyName, string DefaultValue, bool IsExpression, string DisplayName, string Description);

    public enum BindingType
    {
        Connection,
        Property
    }
}
