using System.Reflection;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata;

/// <summary>
/// Source of activity metadata taken from an assembly; it can return null.
/// </summary>
public interface IActivitiesMetadataReader
{
    ActivitiesAssemblyInformation ParseActivityMetadata(Assembly assembly);
}
