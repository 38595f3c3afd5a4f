/*
 * Wraps a map from each name to its argument types grouped by ArgumentDirection, exposed as a
 * settable property.
 */
using System.Activities;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class SerializableTypeModel(Dictionary<string, Dictionary<ArgumentDirection, TypeInfo[]>> arguments)
{
    public Dictionary<string, Dictionary<ArgumentDirection, TypeInfo[]>> InnerSerializableType { get; set; } = arguments;
}
