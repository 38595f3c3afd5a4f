/*
 * Abstracts reading an assembly's activities metadata so that callers can substitute another
 * implementation.
 */
using System.Reflection;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.ActivitiesMetadata;

public interface IActivitiesMetadataReader
{
    ActivitiesAssemblyInformation ParseActivityMetadata(Assembly assembly);
}
