namespace UiPath.Studio.Contracts.Search
{
    /// <summary>
    /// Viewmodel that supports search
    /// </summary>
    public interface ISearchableViewModel
    {
        /// <summary>
        /// Search for a term
        /// </summary>
        void SearchFor(string searchString);

        /// <summary>
        /// Clear the search and restore the state
        /// </summary>
        void ClearSearch();

        /// <summary>
        /// Search string
        /// </summary>
        string SearchString { get; set; }
    }
}
