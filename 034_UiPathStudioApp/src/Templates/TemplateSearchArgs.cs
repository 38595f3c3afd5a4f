/*
 * Get-only bundle of template search inputs: the search term, the source keys to query, whether
 * prerelease packages count, and optional mandatory tags, which stay null when the caller omits
 * them.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Templates
{
    public sealed class TemplateSearchArgs
    {
        public TemplateSearchArgs(string searchTerm, IReadOnlyCollection<string> sourceKeys, bool includePrerelease, string[] mandatoryTags = null)
        {
            SearchTerm = searchTerm;
            SourceKeys = sourceKeys;
            IncludePrerelease = includePrerelease;
            MandatoryTags = mandatoryTags;
        }

        public bool IncludePrerelease { get; }

        public string[] MandatoryTags { get; }

        public string SearchTerm { get; }

        public IReadOnlyCollection<string> SourceKeys { get; }
    }
}
