/*
 * Keeps an ordered list of search locations and fans each search out to the locations whose
 * supported tags pass SearchUtils.ShouldSearch. Those locations run concurrently and all write
 * into the caller's queue, and the returned task completes when every selected location's task
 * does. Executing a result goes to a custom handler while a handler scope is open, otherwise to
 * the first location that accepts it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.App.Dispose;
using UiPath.Studio.App.Search;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Services
{
    #pragma warning disable 1591
    
    public sealed class SearchService : ISearchService
    {
        private readonly List<ISearchLocation> _searchLocations = new List<ISearchLocation>();
        private ISearchResultHandler? _customResultHandler;

        public void AddLocation<TLocation>(TLocation location) where TLocation : ISearchLocation
        {
            _searchLocations.Add(location);
        }

        public void RemoveLocation<TLocation>(TLocation location) where TLocation : ISearchLocation
        {
            _searchLocations.Remove(location);
        }

        public Task Search(SearchParameters searchParameters, NotifiableConcurrentQueue<SearchResult> results, CancellationToken ct)
        {
            //No point in searching with ""
            if (string.IsNullOrEmpty(searchParameters.SearchString))
            {
                return Task.CompletedTask;
            }

            // Task.WhenAll faults if any location's task faults, but only after all of them have
            // finished.
            return Task.WhenAll(_searchLocations
                .Where(sl => SearchUtils.ShouldSearch(searchParameters.SearchTags, sl.SupportedResultTags.ToArray()))
                .Select(s => s.GetSearchResults(searchParameters, results, ct)).ToArray());
        }

        public IEnumerable<ISearchLocation> GetSearchLocations() => _searchLocations;

        public async Task<bool> ExecuteResult(SearchResult searchResult, object? context = null)
        {
            // Copied once so the whole call uses one handler even if the scope ends meanwhile.
            var customHandler = _customResultHandler;
            if (customHandler != null)
            {
                return await customHandler.ExecuteResult(searchResult, context);
            }

            ISearchLocation? searchLocation = null;
            foreach (var location in _searchLocations)
            {
                if (await location.CanExecuteResult(searchResult))
                {
                    searchLocation = location;
                    break;
                }
            }

            // Locations are asked in the order they were added; the result is false when none
            // accepts.
            return searchLocation is not null && await searchLocation.ExecuteResult(searchResult, context);
        }

        public IDisposable BeginCustomResultHandlerScope(ISearchResultHandler handler)
        {
            // Only one handler at a time: a second request is traced and gets a no-op disposable,
            // which leaves the first in place. Disposing the real scope clears the field.
            if (_customResultHandler is not null)
            {
                Trace.TraceError("Attempting to register multiple search result handlers, only one is supported.");
                return new DisposableAction(() => { });
            }

            _customResultHandler = handler;
            return new DisposableAction(() => _customResultHandler = null);
        }
    }
}
