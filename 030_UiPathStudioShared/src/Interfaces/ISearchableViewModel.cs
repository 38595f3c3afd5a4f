/*
 * Search contract: set a search string, clear it, and read the current one.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ISearchableViewModel
    {
        void SearchFor(string searchString);
        void ClearSearch();
        string SearchString { get; }
    }
}
