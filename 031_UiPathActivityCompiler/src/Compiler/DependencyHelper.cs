/*
 * Works out which CLR types and assemblies an ActivityBuilder workflow depends on, and returns
 * them as Roslyn metadata references. GetDependencies gathers seed types from two places. The
 * first is the argument property types, including their generic arguments. The second is the
 * variables declared by every activity in the implementation tree, which FindTypes reads while VB
 * settings built from the workflow's own references and imports are temporarily applied. Each seed
 * is expanded through its interfaces and base-type chain and deduplicated by type handle. The
 * distinct assembly file locations of the result become PortableExecutableReference objects.
 */
using Microsoft.CodeAnalysis;
using Microsoft.VisualBasic.Activities;
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UiPath.ActivityCompiler.Compiler
{
    public class DependencyHelper
    {
        /// <summary>
        /// Returns the expanded type set and one file reference per distinct assembly location;
        /// many types from one assembly yield a single reference because Distinct runs on the
        /// location string.
        /// </summary>
        public (IReadOnlyCollection<Type> dependentTypes, IReadOnlyCollection<PortableExecutableReference> dependentReferences) GetDependencies(ActivityBuilder activityBuilder)
        {
            var allTypes = new HashSet<RuntimeTypeHandle>();

            foreach (var type in GetDependentTypes(activityBuilder))
            {
                GetTypeHandlesRecursive(type, allTypes);
            }

            var dependencies = allTypes.Select(Type.GetTypeFromHandle).ToList();

            var references = dependencies
                .Select(type => type.Assembly.Location)
                .Distinct()
                .Select(location => MetadataReference.CreateFromFile(location))
                .ToList();

            return (dependencies, references);
        }

        private static void GetTypeHandlesRecursive(Type type, HashSet<RuntimeTypeHandle> allTypes)
        {
            // A null type, reached as the BaseType of System.Object or of an interface, fails the
            // pattern and ends the recursion; the Contains check stops a type shared by several
            // branches from being walked twice.
            if (type?.TypeHandle is RuntimeTypeHandle typeHandle && !allTypes.Contains(typeHandle))
            {
                allTypes.Add(typeHandle);
                foreach (var implementedInterface in type.GetTypeInfo().ImplementedInterfaces)
                {
                    GetTypeHandlesRecursive(implementedInterface, allTypes);
                }
                GetTypeHandlesRecursive(type.BaseType, allTypes);
            }
        }

        private readonly TypeComparer _typeComparer = new TypeComparer();

        private IReadOnlyCollection<Type> GetDependentTypes(ActivityBuilder activityBuilder)
        {
            var list = new List<Type>();
            foreach (var property in activityBuilder.Properties)
                GetTypes(property.Type, list);

            // The original settings are kept so the finally block can restore them even if the
            // walk throws, leaving the caller's builder as it was.
            var originalSettings = VisualBasic.GetSettings(activityBuilder.Implementation);
            var newSettings = GetVbSettings(activityBuilder);
            //change visual basic settings, to have correct namespace imports for namespaces resolutions
            VisualBasic.SetSettings(activityBuilder.Implementation, newSettings);
            try
            {
                FindTypes(activityBuilder, list);
            }
            finally
            {
                VisualBasic.SetSettings(activityBuilder.Implementation, originalSettings);
            }

            // Property and variable types can repeat, so the list is reduced with TypeComparer,
            // which keeps the first type seen for each full name.
            return list.Distinct(_typeComparer).ToList();
        }
        
        private void FindTypes(ActivityBuilder activityBuilder, List<Type> typesList)
        {
            var allActivities = GetAllActivities(activityBuilder.Implementation);
            foreach (var root in allActivities)
            {
                // RuntimeVariables is not public, so it is read by reflection; if the property is
                // absent or its value is not an IList<Variable>, that activity adds nothing.
                var variables = typeof(Activity)
                                    .GetProperty("RuntimeVariables", BindingFlags.NonPublic | BindingFlags.Instance)
                                    ?.GetValue(root)
                                as System.Collections.Generic.IList<Variable>;

                if (variables != null)
                {
                    foreach (var variable in variables)
                        typesList.Add(variable.Type);
                }
            }
        }

        private static VisualBasicSettings GetVbSettings(ActivityBuilder activityBuilder)
        {
            var assemblyReferences = TextExpression.GetReferencesForImplementation(activityBuilder);
            var namespaces = TextExpression.GetNamespacesForImplementation(activityBuilder);

            var projectSettings = new VisualBasicSettings();

            // Every assembly is paired with every namespace, so 2 references and 3 namespaces give
            // 6 import entries.
            foreach (var assemblyReference in assemblyReferences)
            {
                // An exception from one reference, for example when its AssemblyName is null, is
                // swallowed so the others are still added; imports already added for that
                // reference stay in place.
                try
                {
                    foreach (var ns in namespaces)
                    {
                        projectSettings.ImportReferences.Add(
                            new VisualBasicImportReference { Assembly = assemblyReference.AssemblyName.FullName, Import = ns });
                    }
                }
                catch (Exception)
                {
                }
            }

            return projectSettings;
        }

        private IList<Activity> GetAllActivities(Activity root)
        {
            var activities = new List<Activity>();
            InspectActivity(root, activities);
            return activities;
        }

        private void InspectActivity(Activity root, List<Activity> list)
        {
            if (root == null)
                return;

            // The activity is added before its children are enumerated, so it is still returned if
            // listing them fails; the catch only drops that subtree.
            list.Add(root);

            try
            {
                foreach (var subItem in WorkflowInspectionServices.GetActivities(root))
                {
                    InspectActivity(subItem, list);
                }
            }
            catch
            {
                //ignore
            }
        }

        private void GetTypes(Type type, List<Type> types)
        {
            if (type == null)
                return;

            // Example: Dictionary<string, List<int>> adds the Dictionary type, string, List<int>
            // and int, in that depth-first order; a type already listed is not added again, but
            // its arguments are still walked.
            if (!types.Contains(type))
                types.Add(type);

            if (type.GenericTypeArguments is null)
            {
                return;
            }

            foreach (var subtype in type.GenericTypeArguments)
                GetTypes(subtype, types);
        }
    }

    /// <summary>
    /// Treats types as equal when their FullName strings match, so same-named types from different
    /// assemblies merge; types with a null FullName, such as generic parameters, all compare equal
    /// and share the empty-string hash.
    /// </summary>
    class TypeComparer : IEqualityComparer<Type>
    {
        public bool Equals(Type x, Type y)
        {
            return y != null && x != null && x.FullName == y.FullName;
        }

        public int GetHashCode(Type obj)
        {
            if (obj.FullName is null)
            {
                return string.Empty.GetHashCode();
            }
            var s = obj.FullName;
            return s.GetHashCode();
        }
    }
}
