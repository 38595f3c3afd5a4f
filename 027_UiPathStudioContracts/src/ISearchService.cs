/*
 * Coordinates search locations: locations are added and removed, searches write into a shared
 * notifiable queue, and results are executed, optionally through a custom handler whose scope ends
 * when the returned handle is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISearchService
    {
        void AddLocation<TLocation>(TLocation location) where TLocation : ISearchLocation;
        void RemoveLocation<TLocation>(TLocation location) where TLocation : ISearchLocation;
        IDisposable BeginCustomResultHandlerScope(ISearchResultHandler handler);
        Task Search(SearchParameters searchParameters, UiPath.Shared.NotifiableConcurrentQueue<SearchResult> results, CancellationToken ct);
        IEnumerable<ISearchLocation> GetSearchLocations();
        Task<bool> ExecuteResult(SearchResult searchResult, object context = null);
    }
}
