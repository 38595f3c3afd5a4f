/*
 * Tells whether a feed URL belongs to the template sources. It first opens a search session over
 * every source key, with an empty term and prereleases included, then fetches those sources' feeds
 * and checks whether any feed's Source is path-equal to the given URL.
 */
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.PackageExplorer;

namespace UiPath.Studio.App.Templates
{
    public sealed class TemplateFeedCheck
    {
        private readonly INugetTemplateSearchSource _nugetSource;

        public TemplateFeedCheck(INugetTemplateSearchSource nugetSource)
        {
            _nugetSource = nugetSource;
        }

        public async Task<bool> IsTemplatesFeed(string usedFeedUrl)
        {
            await _nugetSource.CreateSession(new TemplateSearchArgs(string.Empty, TemplateSourceFilterKeys.All, true));
            var feeds = await _nugetSource.GetFeeds(TemplateSourceFilterKeys.All);
            return feeds.Any(f => PathExtensions.IsPathEqual(f.Source, usedFeedUrl));
        }
    }
}
