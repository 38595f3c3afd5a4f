using System.Collections.Generic;

namespace UiPath.ActivitiesMetadata
{
    /// <summary>
    /// An activity as an activities assembly describes it in its ActivitiesMetadata.json resource:
    /// its type and the resource keys of its texts and icon.
    /// </summary>
    public class ActivityInformation
    {
        public string FullName { get; set; }
        public string DisplayNameKey { get; set; }
        public string DescriptionKey { get; set; }
        public string CategoryKey { get; set; }
        public string IconKey { get; set; }
        public string ActivityColor { get; set; }
        public string ViewModelType { get; set; }
        public List<string> OrderedCategoryDisplayNameKeys { get; set; }
        public List<PropertyInformation> Properties { get; set; }
    }

    /// <summary>A property of an activity as the metadata describes it.</summary>
    public class PropertyInformation
    {
        public string Name { get; set; }
        public string DisplayNameKey { get; set; }
        public string TooltipKey { get; set; }
        public bool IsPrincipal { get; set; }
        public bool IsRequired { get; set; }
        public bool IsVisible { get; set; }
        public PropertyCategoryInformation Category { get; set; }
        public WidgetInformation Widget { get; set; }
        public string PlaceholderKey { get; set; }
        public int OrderIndex { get; set; }
    }

    /// <summary>The editor a property is shown with, for example "TextBox".</summary>
    public class WidgetInformation
    {
        public string Type { get; set; }
    }

    public class PropertyCategoryInformation
    {
        public string Name { get; set; }
        public string DisplayNameKey { get; set; }
    }
}
