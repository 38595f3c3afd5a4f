// Stand-in for the activities API package: package bindings an activity package registers for its
// activities (the binding's kind, key, description and the properties it reads).
namespace UiPath.Studio.Activities.Api.PackageBindings
{
    /// <summary>A binding property: the contract name it is known by and the activity property that holds it.</summary>
    public class PropertyMetadata
    {
        public string ContractName { get; set; }
        public string PropertyName { get; set; }
    }

    public class PackageBindingMetadata
    {
        public string ActivityType { get; set; }
        public string BindingType { get; set; }
        public PropertyMetadata Key { get; set; }
        public PropertyMetadata Description { get; set; }
        public IList<PropertyMetadata> PropertiesMetadata { get; set; }
        public IList<PropertyMetadata> Metadata { get; set; }
    }

    public interface IPackageBindingsService
    {
        void AddPackageBindingMetadata(PackageBindingMetadata packageBindingMetadata);
    }

    /// <summary>A property of a binding on an activity, with its value as set in the workflow.</summary>
    public class PackageBindingProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsExpression { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string MappedPropertyName { get; set; }
    }

    /// <summary>A binding an activity in a workflow carries.</summary>
    public interface IPackageBindingModel
    {
        string Id { get; }
        string BindingType { get; }
        string ActivityId { get; }
        string ActivityDisplayName { get; }
        PackageBindingProperty Key { get; }
        PackageBindingProperty Description { get; }
        IEnumerable<PackageBindingProperty> Properties { get; }
        IEnumerable<PackageBindingProperty> MetadataV2 { get; }
    }
}
