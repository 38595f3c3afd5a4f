namespace UiPath.Studio.Contracts.Features
{
    public enum FeatureResolveState
    {
        /// <summary>
        /// The build of the <see cref="ApplicationFeature"/> has not yet generated the <see cref="BooleanFeatureValue"/>. 
        /// In case of polymorphic build, the value is resolved depending on the method of retrieval(async and sync).
        /// Async GetValue() --> then the build gets the value asynchronously
        /// Sync GetValue() --> then the build gets the value synchronously
        /// </summary>
        Unresolved,

        /// <summary>
        /// The build of the <see cref="ApplicationFeature"/> has processed and resolved the value.
        /// </summary>
        Resolved
    }
}
