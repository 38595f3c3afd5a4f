/*
 * Reads the arguments of a workflow from its dynamic activity properties. EnumerateArguments keeps
 * only properties whose type derives from Argument. For each it derives the direction, value type,
 * required flag and default. SerializableInfo then turns the result into the string-typed
 * WorkflowArgumentInfo.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.ActivitiesInformation
{
    /// <summary>
    /// An argument of a workflow read from its definition, with its type resolved.
    /// </summary>
    public class WorkflowArgumentInfoEx
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        public ArgumentDirection Direction { get; set; }

        public bool Required { get; set; }

        public bool HasDefault { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// Built anew on each read. The type becomes its assembly qualified name, or null when Type
        /// is null. DisplayName, Tooltip and IsExpression stay unset.
        /// </summary>
        public WorkflowArgumentInfo SerializableInfo => new WorkflowArgumentInfo
        {
            Name = Name,
            Type = Type?.AssemblyQualifiedName,
            Direction = Direction,
            Required = Required,
            HasDefault = HasDefault,
            DefaultValue = DefaultValue
        };
    }

    public static class WorkflowArgumentInfoExtensions
    {
        /// <summary>
        /// The properties of a workflow that are arguments (InArgument, OutArgument, InOutArgument),
        /// in declaration order. A default value is taken from the argument's expression text.
        /// </summary>
        public static IEnumerable<WorkflowArgumentInfoEx> EnumerateArguments(this IEnumerable<DynamicActivityProperty> properties)
        {
            // Lazy: nothing runs until the result is enumerated, and each enumeration walks the
            // properties again.
            foreach (var property in properties)
            {
                // Properties with no type, or with a type that is not an argument, are skipped.
                if (property.Type is null || !typeof(Argument).IsAssignableFrom(property.Type))
                {
                    continue;
                }

                // Any other argument type, such as InArgument<T>, counts as In.
                var direction = typeof(InOutArgument).IsAssignableFrom(property.Type) ? ArgumentDirection.InOut
                    : typeof(OutArgument).IsAssignableFrom(property.Type) ? ArgumentDirection.Out
                    : ArgumentDirection.In;
                // The expression's ToString is the default text. A property with no value, or an
                // argument with no expression, has no default and HasDefault false.
                var defaultValue = (property.Value as Argument)?.Expression?.ToString();

                // The value type is the first generic argument, e.g. string for
                // InArgument<string>; a non-generic argument type gives object.
                yield return new WorkflowArgumentInfoEx
                {
                    Name = property.Name,
                    Type = property.Type.IsGenericType ? property.Type.GetGenericArguments().First() : typeof(object),
                    Direction = direction,
                    Required = property.Attributes.OfType<RequiredArgumentAttribute>().Any(),
                    HasDefault = defaultValue != null,
                    DefaultValue = defaultValue
                };
            }
        }
    }
}
