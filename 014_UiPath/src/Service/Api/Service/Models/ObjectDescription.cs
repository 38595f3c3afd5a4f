/*
 * Describes an object by its value text, its full and short type names, and an optional error.
 */
namespace UiPath.Service.Api.Service.Models;

public class ObjectDescription
{
    public string Value { get; set; }
    public string TypeName { get; set; }
    public string TypeShortName { get; set; }
    public ObjectDescriptionError Error { get; set; }
}
