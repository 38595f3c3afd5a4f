using System.Activities;
using UiPath.ActivitiesMetadata;

namespace UiPath.ActivityCompiler.Utils;

/// <summary>
/// What the compiler knows of a workflow it turns into an activity: the activity as the library's
/// activities metadata lists it, and each argument with its type and direction.
/// </summary>
public class ActivityInformationMetadata
{
    public ActivityInformation Activity { get; set; }

    public IReadOnlyCollection<PropertyInformationMetadata> Properties { get; set; }
}

/// <summary>An argument of a compiled workflow: its metadata entry, type, direction and the values offered for it.</summary>
public class PropertyInformationMetadata
{
    public PropertyInformation Property { get; set; }

    public string Name => Property?.Name;

    public Type Type { get; set; }

    public ArgumentDirection Direction { get; set; }

    public List<string> DataSourceItems { get; set; }
}
