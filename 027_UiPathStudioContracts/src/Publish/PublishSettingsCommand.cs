/*
 * Command wrapping a settable PublishSettings instance.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public sealed class PublishSettingsCommand
    {
        public PublishSettings Settings { get; set; }
    }
}
