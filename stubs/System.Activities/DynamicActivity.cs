// Stand-in for System.Activities (the workflow runtime): the workflow as a whole (DynamicActivity,
// ActivityBuilder), its members, attached properties and the walk over its activity tree.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Activities.Validation;
using System.Runtime.CompilerServices;

namespace System.Activities
{
    /// <summary>An argument or property of a workflow (x:Members/x:Property in the file).</summary>
    public class DynamicActivityProperty
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        /// <summary>The argument with its default value, when the file gives one.</summary>
        public object Value { get; set; }

        public Collection<Attribute> Attributes { get; } = new Collection<Attribute>();

        public override string ToString() => Type != null && Name != null ? $"Property name: {Name} Property type: {Type}" : string.Empty;
    }

    public sealed class DynamicActivityPropertyCollection : KeyedCollection<string, DynamicActivityProperty>
    {
        protected override string GetKeyForItem(DynamicActivityProperty item) => item.Name;
    }

    /// <summary>A workflow loaded from a file: its x:Class name, members and root activity.</summary>
    public sealed class DynamicActivity : Activity
    {
        public string Name { get; set; }

        public KeyedCollection<string, DynamicActivityProperty> Properties { get; } = new DynamicActivityPropertyCollection();

        public Collection<Attribute> Attributes { get; } = new Collection<Attribute>();

        public new Collection<Constraint> Constraints => base.Constraints;

        public new Func<Activity> Implementation
        {
            get => base.Implementation;
            set => base.Implementation = value;
        }
    }

    /// <summary>A workflow as it is edited and saved: the same members with the root activity itself.</summary>
    public sealed class ActivityBuilder
    {
        public string Name { get; set; }

        public Activity Implementation { get; set; }

        public KeyedCollection<string, DynamicActivityProperty> Properties { get; } = new DynamicActivityPropertyCollection();

        public Collection<Attribute> Attributes { get; } = new Collection<Attribute>();

        public Collection<Constraint> Constraints { get; } = new Collection<Constraint>();
    }

    /// <summary>Values of attached members ("Owner.Member" in the file) set on any object of a workflow.</summary>
    public static class AttachedProperties
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> Store = new ConditionalWeakTable<object, Dictionary<string, object>>();

        public static bool TryGetValue<T>(object instance, string name, out T value)
        {
            value = default;
            if (instance == null || !Store.TryGetValue(instance, out var values))
            {
                return false;
            }
            lock (values)
            {
                if (values.TryGetValue(name, out var found) && found is T typed)
                {
                    value = typed;
                    return true;
                }
            }
            return false;
        }

        public static T GetValue<T>(object instance, string name) => TryGetValue(instance, name, out T value) ? value : default;

        public static void SetValue(object instance, string name, object value)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }
            var values = Store.GetOrCreateValue(instance);
            lock (values)
            {
                if (value == null)
                {
                    values.Remove(name);
                }
                else
                {
                    values[name] = value;
                }
            }
        }
    }

    public static class WorkflowInspectionServices
    {
        /// <summary>The direct children of an activity: the activities and delegate handlers its properties hold.</summary>
        public static IEnumerable<Activity> GetActivities(Activity activity)
        {
            if (activity == null)
            {
                throw new ArgumentNullException(nameof(activity));
            }
            if (activity is DynamicActivity dynamicActivity)
            {
                // Invokes the Implementation factory on every call, so repeated calls may see
                // different roots; System.Activities calls it once while caching metadata and
                // keeps that root.
                var root = dynamicActivity.Implementation?.Invoke();
                return root == null ? Enumerable.Empty<Activity>() : new[] { root };
            }
            if (activity is Statements.IChildActivities own)
            {
                return own.GetChildren().Where(c => c != null).ToList();
            }
            // Without IChildActivities this stub finds children by reading every public property
            // through TypeDescriptor, skipping Result; System.Activities instead returns what each
            // activity declared in its cached metadata.
            var children = new List<Activity>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(activity))
            {
                if (property.Name == nameof(ActivityWithResult.Result))
                {
                    continue;
                }
                AddChildren(property.GetValue(activity), children);
            }
            return children;
        }

        internal static void AddChildren(object value, List<Activity> children)
        {
            switch (value)
            {
                case Activity child:
                    children.Add(child);
                    break;
                case ActivityDelegate activityDelegate when activityDelegate.Handler != null:
                    children.Add(activityDelegate.Handler);
                    break;
                case Argument argument when argument.Expression != null:
                    children.Add(argument.Expression);
                    break;
                case string:
                    break;
                case System.Collections.IDictionary dictionary:
                    foreach (var item in dictionary.Values)
                    {
                        AddChildren(item, children);
                    }
                    break;
                case System.Collections.IEnumerable items:
                    foreach (var item in items)
                    {
                        if (item is Activity or ActivityDelegate or Argument)
                        {
                            AddChildren(item, children);
                        }
                    }
                    break;
            }
        }

        /// <summary>Gives each activity of the tree its Id in walk order ("1", "1.1", "1.2", ...).</summary>
        public static void CacheMetadata(Activity rootActivity)
        {
            // Only assigns Ids in this stub: nothing is validated; System.Activities runs each
            // activity's metadata caching and throws InvalidWorkflowException when the tree has
            // errors.
            AssignIds(rootActivity, "1", new HashSet<Activity>());
        }

        private static void AssignIds(Activity activity, string id, HashSet<Activity> seen)
        {
            if (!seen.Add(activity))
            {
                return;
            }
            activity.Id = id;
            var index = 1;
            foreach (var child in GetActivities(activity))
            {
                AssignIds(child, id + "." + index++, seen);
            }
        }
    }
}
