namespace System.Activities.Presentation.Common.Designer;

/// <summary>
/// Specifies that an activity requires a supporting designer capability or feature for proper use in authoring
/// scenarios.
/// </summary>
/// <remarks>Apply this attribute to an activity class to indicate that the specified feature must be available in
/// the designer for the activity to function as intended. Designer tools and hosting environments can inspect this
/// attribute to enable, disable, or validate support for the required capability. This attribute does not enforce design
/// behavior at runtime but is intended for design environment integration and validation.</remarks>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class DesignerFeatureRequirementAttribute(string featureId) : Attribute
{
    public string FeatureId { get; } = featureId;
}
