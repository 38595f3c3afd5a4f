using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Search
{
    /// <summary>
    /// Defines the search context. Used by each search provider 
    /// to understand the status and source of the search query
    /// </summary>
    public interface ISearchContext
    {
        /// <summary>
        /// Search was triggered without any context.
        /// </summary>
        bool IsNew { get; }

        bool SearchActivitiesOnly { get; }
        /// <summary>
        /// The initial text this search was started with.
        /// </summary>
        string InitialSearchString { get; set; }

        /// <summary>
        /// Predefined tags for this search context
        /// </summary>
        HashSet<string> SearchTags { get; }
    }
}
