/*
 * Describes one editable activity property and its type. The searchable variant also supplies an
 * asynchronously built value string for search.
 */
namespace UiPath.Studio.Workflow.Shared.Presentation;

public interface IPropertyViewModel
{
    string Category { get; set; }
    string Description { get; set; }
    string DisplayName { get; set; }
    bool IsPrincipal { get; set; }
    bool IsReadOnly { get; set; }
    string Name { get; set; }
    bool Required { get; set; }
    Type Type { get; }
    TypeHelper.ITypeVariant TypeVariant { get; }
}

public interface ISearchablePropertyViewModel : IPropertyViewModel
{
    Task<string> GetValueSearchString();
}
