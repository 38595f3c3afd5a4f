using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class TypeUsageExtensions
    {
        /// <summary>
        /// The type with the types it is built from: element types and generic arguments, at any depth.
        /// Nothing for no type.
        /// </summary>
        public static IEnumerable<Type> GetUsedTypes(this Type type)
        {
            if (type is null)
            {
                return Enumerable.Empty<Type>();
            }

            var parts = type.HasElementType ? new[] { type.GetElementType() } : type.IsGenericType ? type.GetGenericArguments() : Type.EmptyTypes;
            return new[] { type }.Concat(parts.SelectMany(GetUsedTypes)).Distinct();
        }
    }
}
