/*
 * Immutable bundle of a search string, tag set, options and an opaque result context, built once
 * through the constructor.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    [Serializable]
    public sealed class SearchParameters
    {
        public const string SearchAllPattern = ".*";

        public SearchParameters(string searchString, HashSet<string> searchTags, SearchOptions searchOptions, object searchResultContext)
        {
            SearchString = searchString;
            // A null tag set becomes an empty one, so SearchTags is never null after construction.
            // A non-null set is kept by reference.
            SearchTags = searchTags ?? new HashSet<string>();
            SearchResultContext = searchResultContext;
            SearchOptions = searchOptions;
        }

        public string SearchString { get; }

        public HashSet<string> SearchTags { get; }

        public SearchOptions SearchOptions { get; }

        public object SearchResultContext { get; }
    }
}
