/*
 * Fully qualified names of two attribute types, kept as string constants.
 */
namespace UiPath.Studio.App.Configuration;

public static class AttributeConstants
{
    public const string ActivityInfoAttributeFullName = "UiPath.Shared.Activities.ActivityInfoAttribute";
    public const string PackageDescriptorAttributeFullName = "UiPath.Shared.Activities.PackageDescriptorAttribute";
}
