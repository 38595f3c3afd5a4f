/*
 * Keeps the full type names of activity attributes as strings, so code can match those attributes
 * by name without referencing their types.
 */
namespace UiPath.Studio.Shared.Configuration
{
    public class AttributeConstants
    {
        public const string ActivityInfoAttributeFullName = "UiPath.Shared.Activities.ActivityInfoAttribute";
        public const string MetadataInfoAttributeFullName = "UiPath.Shared.Activities.MetadataInfoAttribute";
        public const string PackageDescriptorAttributeFullName = "UiPath.Shared.Activities.PackageDescriptorAttribute";
    }
}
