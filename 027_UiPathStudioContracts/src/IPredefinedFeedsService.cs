/*
 * Supplies activities feeds and feed models asynchronously as read-only collections, and exposes a
 * FeedsChanged event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Contracts
{
    public interface IPredefinedFeedsService
    {
        event EventHandler FeedsChanged;

        Task<IReadOnlyCollection<IPredefinedFeed>> GetActivitiesFeedsAsync();

        Task<IReadOnlyCollection<FeedModel>> GetFeedsAsync();
    }
}
