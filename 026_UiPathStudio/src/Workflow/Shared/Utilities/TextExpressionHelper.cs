/*
 * Thin wrappers over the Workflow Foundation TextExpression attached-property API. They read and
 * write an object's imported namespaces and assembly references, either for the object itself or
 * for its implementation. The getters pass straight through. The setters first strip null or empty
 * namespace entries, then copy the values into the list that the matching getter returns and hand
 * that same list back to TextExpression.
 */
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared.EnumerableExtensions;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class TextExpressionHelper
    {
        public static IList<string> GetNamespaces(object target)
        {
            return TextExpression.GetNamespaces(target);
        }

        public static IList<string> GetNamespacesInScope(Activity target)
        {
            return TextExpression.GetNamespacesInScope(target);
        }

        public static IList<string> GetNamespacesForImplementation(object target)
        {
            return TextExpression.GetNamespacesForImplementation(target);
        }

        public static IList<AssemblyReference> GetReferences(object target)
        {
            return TextExpression.GetReferences(target);
        }

        public static IList<AssemblyReference> GetReferencesInScope(Activity target)
        {
            return TextExpression.GetReferencesInScope(target);
        }

        public static IList<AssemblyReference> GetReferencesForImplementation(object target)
        {
            return TextExpression.GetReferencesForImplementation(target);
        }

        public static void SetNamespaces(object target, IList<string> namespaces)
        {
            // The Any check means RemoveAll is called on the caller's list only when a null or
            // empty entry is present.
            if (namespaces.Any(string.IsNullOrEmpty))
            {
                namespaces.RemoveAll(string.IsNullOrEmpty);
            }

            // The current stored list is fetched first so the new values are written into it and
            // not into a fresh list.
            TextExpression.SetNamespaces(target, WithSameReference(TextExpression.GetNamespaces(target), namespaces));
        }

        public static void SetNamespacesForImplementation(object target, IList<string> namespaces)
        {
            if (namespaces.Any(string.IsNullOrEmpty))
            {
                namespaces.RemoveAll(string.IsNullOrEmpty);
            }

            TextExpression.SetNamespacesForImplementation(target, WithSameReference(TextExpression.GetNamespacesForImplementation(target), namespaces));
        }

        public static void SetReferences(object target, IList<AssemblyReference> assemblies)
        {
            TextExpression.SetReferences(target, WithSameReference(TextExpression.GetReferences(target), assemblies));
        }

        public static void SetReferencesForImplementation(object target, IList<AssemblyReference> assemblies)
        {
            TextExpression.SetReferencesForImplementation(target, WithSameReference(TextExpression.GetReferencesForImplementation(target), assemblies));
        }

        /// <summary>
        /// Clears reference and refills it with values in the same order, keeping duplicates.
        /// </summary>
        private static IList<T> WithSameReference<T>(IList<T> reference, IList<T> values)
        {
            // When both arguments are the same list, clearing it would erase the values before
            // they are copied, so the list is returned untouched.
            if (!ReferenceEquals(reference, values))
            {
                reference.Clear();
                foreach (var value in values)
                {
                    reference.Add(value);
                }
            }
            return reference;
        }
    }
}
