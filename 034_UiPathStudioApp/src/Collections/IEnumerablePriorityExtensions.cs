/*
 * Sorts items in ascending order of the ImplementationPriorityAttribute on each item's runtime
 * type, inherited attributes included, and uses DefaultPriority when the attribute is absent. The
 * sort is stable, so items with equal priority keep their input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.App.Configuration;

namespace UiPath.Studio.App.Collections;

public static class IEnumerablePriorityExtensions
{
    public static IEnumerable<T> OrderByPriorityAttribute<T>(this IEnumerable<T> enumerable)
    {
        int GetPriority(T item)
        {
            return item.GetType()
                       .GetCustomAttributes(typeof(ImplementationPriorityAttribute), true)
                       .Cast<ImplementationPriorityAttribute>()
                       .FirstOrDefault()
                       ?.Priority ?? ImplementationPriorityAttribute.DefaultPriority;
        }

        // This check runs eagerly, but the ordering runs only when the result is enumerated.
        if (enumerable == null)
        {
            throw new ArgumentNullException(nameof(enumerable));
        }


        return enumerable.OrderBy(GetPriority);
    }
}
