/*
 * Describes the default publish section: it reports itself as the default and returns "Workflow"
 * as its description.
 */
namespace UiPath.Studio.Shared.ViewModels.Publish
{
    internal class DefaultPublishSection : IPublishSection
    {
        public string GetDescription() => DefaultWorkflowDescription;

        public bool IsDefaultPublishSection => true;

        private const string DefaultWorkflowDescription = "Workflow";
    }
}
