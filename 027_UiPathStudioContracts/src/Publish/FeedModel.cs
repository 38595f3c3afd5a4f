/*
 * Describes one package feed: its name, id, URL, API key, folder, shared flag, type, supported
 * output types, publish target and publish method. SupportsTemplates is true for a Shared feed. It
 * is also true when the supported output types include Template. A null list counts as no template
 * support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static UiPath.Models.NuGetFeed;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.Contracts.Publish
{
    public sealed class FeedModel
    {
        public string Name { get; set; }
        public string FeedId { get; set; }
        public string FeedUrl { get; set; }
        public string ApiKey { get; set; }
        public long? FolderId { get; set; }
        public bool IsShared { get; set; }
        public FeedType? Type { get; set; }

        public IReadOnlyCollection<PublishOutputType> SupportedPublishOutputTypes { get; set; }

        public PublishTarget? PublishTarget { get; set; }

        public PackagePublishMethod PublishMethod { get; set; }
        public string PublishUrl { get; set; }

        public bool SupportsTemplates => Type == FeedType.Shared 
            || (SupportedPublishOutputTypes?.Contains(PublishOutputType.Template) ?? false);

        /// <summary>
        /// Returns Name, so a list of feeds shows their names.
        /// </summary>
        public override string ToString() => Name;
    }
}
