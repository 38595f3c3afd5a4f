/*
 * Classifies types for activity listings: whether a type is browsable, and whether it is an
 * activity or an activity template factory.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.ComponentModel;
using System.Linq;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.Extensions
{
    public static class TypeExtensions
    {
        public static bool IsBrowsable(this Type activity)
        {
            try
            {
                // A type without BrowsableAttribute counts as browsable; if reading its attributes
                // throws, the error is traced and the type is treated as hidden.
                return TypeDescriptor.GetAttributes(activity).OfType<BrowsableAttribute>().FirstOrDefault()?.Browsable ?? true;
            }
            catch (Exception ex)
            {
                ex.Trace(null);
                return false;
            }
        }

        /// <summary>
        /// IsSubclassOf excludes Activity itself; generic factories match through any closed
        /// IActivityTemplateFactory&lt;&gt; interface.
        /// </summary>
        public static bool IsActivityOrFactory(this Type type)
        {
            // ReSharper disable once SimplifyLinqExpressionUseAll
            return type.IsSubclassOf(typeof(Activity)) ||
                   typeof(IActivityTemplateFactory).IsAssignableFrom(type) ||
                   type.GetInterfaces().Any(i =>
                       i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IActivityTemplateFactory<>));
        }
    }
}
