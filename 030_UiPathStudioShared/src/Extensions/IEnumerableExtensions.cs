/*
 * Sorts items in ascending order by the Priority of the ImplementationPriorityAttribute found on
 * each item's runtime type, inherited attributes included. Items without the attribute use the
 * default priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Shared.Configuration;

namespace UiPath.Studio.Shared.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> OrderByPriorityAttribute<T>(this IEnumerable<T> enumerable)
        {
            int GetPriority(T item)
            {
                var attribute = item.GetType()
                            .GetCustomAttributes(typeof(ImplementationPriorityAttribute), inherit: true)
                            .Cast<ImplementationPriorityAttribute>()
                            .FirstOrDefault();

                return attribute?.Priority ?? ImplementationPriorityAttribute.DefaultPriority;
            }

            // This check runs at call time, while the sort itself waits until enumeration.
            if (enumerable == null)
            {
                throw new ArgumentNullException(nameof(enumerable));
            }

            // OrderBy is stable, so items with equal priority keep their input order.
            return enumerable.OrderBy(GetPriority);
        }
    }
}
