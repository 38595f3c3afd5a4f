/*
 * Command carrying the project, publish settings and output type for a build-and-publish request.
 * The constructor stores these as given, without checks, behind get-only properties.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public sealed class BuildAndPublishProjectCommand
    {
        public BuildAndPublishProjectCommand(IProject projectModel, IPublishSettings settings, PublishOutputType outputType)
        {
            Project = projectModel;
            Settings = settings;
            OutputType = outputType;
        }

        public IProject Project { get; }
        public IPublishSettings Settings { get; }
        public PublishOutputType OutputType { get; }
    }
}
