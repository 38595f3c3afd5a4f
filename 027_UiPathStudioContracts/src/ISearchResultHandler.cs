/*
 * Executes a search result with an untyped context and reports success asynchronously.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISearchResultHandler
    {
        Task<bool> ExecuteResult(SearchResult searchResult, object context);
    }
}
