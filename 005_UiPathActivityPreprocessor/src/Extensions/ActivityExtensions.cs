/*
 * Lazily walks an activity tree depth first and yields each activity together with its direct
 * parent.
 */
using System.Activities;
using System.Collections.Generic;

namespace UiPath.ActivityPreprocessor.Extensions
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// A parent comes before its descendants. For root R with child A, which has child B, the
        /// order is (null,R), (R,A), (A,B). A null root yields nothing.
        /// </summary>
        public static IEnumerable<(Activity Parent, Activity Activity)> GetActivitiesWithParent(this Activity root, bool isRoot = true)
        {
            if (root == null)
                yield break;

            if (isRoot)
                yield return (Parent: null, Activity: root);

            foreach (var child in WorkflowInspectionServices.GetActivities(root))
            {
                yield return (Parent: root, Activity: child);
                // Passes false so that A is not yielded a second time as a root.
                foreach (var childnested in child.GetActivitiesWithParent(false))
                {
                    yield return childnested;
                }
            }
        }
    }
}
