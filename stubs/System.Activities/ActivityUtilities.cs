// Stand-in for System.Activities (the workflow runtime): the internal tree-processing options and
// root-metadata entry that callers reach by reflection (the preprocessor before a dynamic update,
// the activity compiler to skip constraints while it parses expressions).
using System.Activities.Validation;

namespace System.Activities
{
    internal sealed class ProcessActivityTreeOptions
    {
        private static ProcessActivityTreeOptions fullCachingOptions = new ProcessActivityTreeOptions();

        public static ProcessActivityTreeOptions FullCachingOptions => fullCachingOptions;

        public static ProcessActivityTreeOptions DynamicUpdateOptionsForImplementation { get; } = new ProcessActivityTreeOptions { IsDynamicUpdate = true };

        public bool SkipConstraints { get; set; }

        public bool IsDynamicUpdate { get; private set; }

        internal ProcessActivityTreeOptions Clone() => (ProcessActivityTreeOptions)MemberwiseClone();
    }

    internal static class ActivityUtilities
    {
        /// <summary>Walks the whole tree once, giving each activity its Id.</summary>
        public static void CacheRootMetadata(Activity activity, object hostEnvironment, ProcessActivityTreeOptions options,
            Delegate callback, IList<ValidationError> validationErrors)
        {
            WorkflowInspectionServices.CacheMetadata(activity);
        }
    }
}
