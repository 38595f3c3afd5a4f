namespace System.Activities.Presentation.Common.Designer
{
    /// <summary>A service for querying the features that are currently enabled in the designer.</summary>
    public interface IDesignerFeatureService
    {
        /// <summary>Checks if the specified feature is enabled in the designer.</summary>
        /// <param name="featureId">The feature id.</param>
        /// <returns><see langword="true"/> if the requested feature exists and is enabled in the designer, <see langword="false"/> otherwise.</returns>
        bool HasFeature(string featureId);
    }
}
