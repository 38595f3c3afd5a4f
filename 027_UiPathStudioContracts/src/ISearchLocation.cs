/*
 * A search source that adds results to a shared concurrent queue under a cancellation token,
 * reports whether a result can run, and lists the result tags it supports.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISearchLocation : ISearchResultHandler
    {
        Task GetSearchResults(SearchParameters searchParameters, UiPath.Shared.NotifiableConcurrentQueue<SearchResult> results, CancellationToken ct);
        Task<bool> CanExecuteResult(SearchResult searchResult);
        IEnumerable<string> SupportedResultTags { get; }
    }
}
