/*
 * A publish section gives a text description and says whether it is the default section.
 */
namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public interface IPublishSection
    {
        string GetDescription();
        bool IsDefaultPublishSection { get; }
    }
}
