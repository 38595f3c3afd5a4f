/*
 * Maps a project's output type to its publish output type, with the template flag taking
 * precedence over the mapping.
 */
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Workflow.Shared.Extensions;

public static class PublishExtensions
{
    public static PublishOutputType ToPublishOutputType(this OutputType projectDefaultOutputType, bool isTemplate = false)
    {
        if (isTemplate)
        {
            return PublishOutputType.Template;
        }

        // Output types that have no publish counterpart throw an ArgumentException naming the
        // parameter.
        return projectDefaultOutputType switch
        {
            OutputType.Library => PublishOutputType.Library,
            OutputType.Process => PublishOutputType.Process,
            OutputType.Tests => PublishOutputType.Tests,
            _ => throw new ArgumentException(null, nameof(projectDefaultOutputType))
        };
    }
}
