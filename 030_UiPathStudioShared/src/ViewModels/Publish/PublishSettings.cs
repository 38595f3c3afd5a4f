/*
 * Holds the values a publish run uses, such as versions, release notes, feed, timeout and signing
 * certificate, and can merge a newer set into itself.
 */
using UiPath.Studio.Contracts.Publish;
using UiPath.Project;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public class PublishSettings : IPublishSettings
    {
        public PublishSettings()
        {
        }

        public PublishSettings(int timeout)
        {
            TimeoutInSeconds = timeout;
        }

        public string ReleaseNotes { get; set; }

        public ProjectVersion CurrentVersion { get; set; }

        public ProjectVersion NewVersion { get; set; }

        public int TimeoutInSeconds { get; set; }

        public FeedModel FeedModel { get; set; }

        /// <summary>
        /// Starts non-null, so certificate fields can be read before any merge.
        /// </summary>
        public CertificateInfo CertificateInfo { get; set; } = new CertificateInfo();

        public void UpdateIfNew(IPublishSettings newSettings)
        {
            if (newSettings != null)
            {
                // The timeout is always taken, even zero. The other values are copied only when
                // present, so an empty release note or a null version keeps the current one.
                // CurrentVersion is never copied.
                TimeoutInSeconds = newSettings.TimeoutInSeconds;

                if (!string.IsNullOrEmpty(newSettings.ReleaseNotes))
                {
                    ReleaseNotes = newSettings.ReleaseNotes;
                }

                if (newSettings.NewVersion != null)
                {
                    NewVersion = newSettings.NewVersion;
                }

                if (newSettings.FeedModel != null)
                {
                    FeedModel = newSettings.FeedModel;
                }

                if (newSettings.CertificateInfo != null)
                {
                    CertificateInfo = newSettings.CertificateInfo;
                }
            }
        }
    }
}
