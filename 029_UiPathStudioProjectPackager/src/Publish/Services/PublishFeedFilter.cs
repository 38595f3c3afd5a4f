/*
 * Decides whether a feed can take a publish of the chosen output type. Null input and feeds with
 * no publish method are refused, and the include-all setting accepts everything else. Otherwise an
 * explicit list of supported output types decides, and without that list the feed type and the
 * publish target decide.
 */
using System.Linq;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class PublishFeedFilter
    {
        public bool IsAccepted(FeedModel feed, PublishSettings settings)
        {
            if (feed == null || settings == null)
            {
                return false;
            }

            if (feed.PublishMethod == UiPath.Models.NuGetFeed.PackagePublishMethod.None)
            {
                return false;
            }

            if (settings.IncludeAllPredefinedFeedModels)
            {
                return true;
            }

            // An empty but non-null list still takes the first branch, so it refuses every output
            // type.
            return feed.SupportedPublishOutputTypes != null
                ? CheckCompatibilityBySupportedPublishOutputTypes(feed, settings.PublishOutputType)
                : CheckCompatibilityByFeedType(feed, settings.PublishOutputType);
        }

        private bool CheckCompatibilityBySupportedPublishOutputTypes(FeedModel feed,
            PublishOutputType publishOutputType)
        {
            if (!feed.SupportedPublishOutputTypes.Contains(publishOutputType))
            {
                return false;
            }

            // Even a listed type is refused for a StudioProject publish when the target is Storage
            // or Custom.
            return publishOutputType != PublishOutputType.StudioProject ||
                (feed.PublishTarget != PublishTarget.Storage &&
                feed.PublishTarget != PublishTarget.Custom);
        }

        private bool CheckCompatibilityByFeedType(FeedModel feed, PublishOutputType publishOutputType)
        {
            // A feed without a type skips this check; for example, a StudioProject publish to a
            // feed of type Any is refused, since it needs StudioLibraryCapable.
            if (feed.Type.HasValue && feed.Type != GetFeedType(publishOutputType))
            {
                return false;
            }

            switch (publishOutputType)
            {
                case PublishOutputType.NugetPackage:
                    return feed.PublishTarget != PublishTarget.Storage;
                case PublishOutputType.StudioProject:
                {
                    return feed.PublishTarget != PublishTarget.Storage &&
                           feed.PublishTarget != PublishTarget.Custom;
                }
                default:
                    // Other output types are accepted whatever their target.
                    return true;
            }
        }

        /// <summary>
        /// StudioLibrary, StudioProject and NugetAndStudioLibrary need a library-capable feed, and
        /// every other type maps to Any.
        /// </summary>
        private UiPath.Models.NuGetFeed.FeedType GetFeedType(PublishOutputType publishOutputType)
        {
            switch (publishOutputType)
            {
                case PublishOutputType.StudioLibrary:
                case PublishOutputType.StudioProject:
                case PublishOutputType.NugetAndStudioLibrary:
                {
                    return UiPath.Models.NuGetFeed.FeedType.StudioLibraryCapable;
                }
                default:
                    return UiPath.Models.NuGetFeed.FeedType.Any;
            }
        }
    }
}
