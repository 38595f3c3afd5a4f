/*
 * Lists an activity's direct child activities by delegating to `ActivityReflectedInformation`,
 * treating a null activity as having none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Activities;

namespace UiPath.Studio.Workflow.Shared.Extensions
{
    public static class ActivityExtensions
    {
        public static IEnumerable<Activity> GetDirectChildren(this Activity activity, bool includeNonActivityScopes = false)
        {
            if (activity is null)
            {
                return Enumerable.Empty<Activity>();
            }

            // `includeNonActivityScopes` is forwarded unchanged, and by default it is false.
            return ActivityReflectedInformation.GetChildren(activity, includeNonActivityScopes);
        }
    }
}
