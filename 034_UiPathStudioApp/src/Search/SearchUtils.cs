/*
 * An item with no tags always passes; a tagged item needs one of the selected tags.
 */
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.App.Search;

public static class SearchUtils
{
    public static bool ShouldSearch(HashSet<string> tags, params string[] selectedTags)
    {
        return !tags.Any() || tags.Intersect(selectedTags).Any();
    }
}
