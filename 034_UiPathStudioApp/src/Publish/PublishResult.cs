/*
 * Bundles one project's build package result with its name and a publish message.
 */
using UiPath.Project;

namespace UiPath.Studio.App.Publish;

public sealed class PublishResult
{
    public BuildPackageResult PackResult { get; set; }

    public string PublishMessage { get; set; }

    public string ProjectName { get; set; }
}
