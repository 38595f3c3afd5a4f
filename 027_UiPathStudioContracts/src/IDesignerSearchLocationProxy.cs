/*
 * Search location that adds the active designer's results to a shared, notifiable concurrent bag,
 * honoring cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IDesignerSearchLocationProxy : ISearchLocation
    {
        Task GetActiveDesignerSearchResults(SearchParameters searchParameters, NotifiableConcurrentBag<SearchResult> results, CancellationToken ct);
    }
}
