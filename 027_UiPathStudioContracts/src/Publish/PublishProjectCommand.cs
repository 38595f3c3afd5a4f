/*
 * Command carrying a project and the publish settings to use for it.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public sealed class PublishProjectCommand
    {
        public PublishProjectCommand(IProject project, IPublishSettings publishSettings, PublishOutputType? publishOutputType)
        {
            Project = project;
            PublishSettings = publishSettings;
            // A given output type is written into the passed settings object itself, so the caller
            // sees the change. In that case publishSettings must not be null. Passing null keeps
            // the existing type.
            if (publishOutputType != null)
                PublishSettings.PublishOutputType = publishOutputType.Value;
        }

        public IProject Project { get; }
        public IPublishSettings PublishSettings { get; }
    }
}
