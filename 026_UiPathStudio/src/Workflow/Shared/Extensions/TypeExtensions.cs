using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.Extensions;

public static class TypeExtensions
{
    /// <summary>
    /// Types that have no BrowsableAttribute count as browsable. If reading the attributes fails,
    /// the type is treated as hidden.
    /// </summary>
    public static bool IsBrowsable(this Type activity)
    {
        try
        {
            var attributes = TypeDescriptor.GetAttributes(activity).OfType<BrowsableAttribute>();
            return attributes.FirstOrDefault()?.Browsable ?? true;
        }
        catch (Exception ex)
        {
            ex.Trace();
            return false;
        }
    }

    /// <summary>
    /// Checks whether the given type is an activity or an activity factory.
    /// </summary>
    /// <param name="type">The type of the potential activity or activity factory.</param>
    /// <returns>True if the provided type is an activity or an activity factory.</returns>
    public static bool IsActivityOrFactory(this Type type)
    {
        if (type.IsSubclassOf(typeof(System.Activities.Activity)))
        {
            return true;
        }

        if (typeof(IActivityTemplateFactory).IsAssignableFrom(type))
        {
            return true;
        }

        if (type.GetInterfaces()
            .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IActivityTemplateFactory<>)))
        {
            return true;
        }

        return false;
    }
}
