/*
 * Drives the project panel. It handles toolbar controls, a full refresh, and per-item refreshes of
 * badges, icons, icon opacity, distinctness and the items themselves. It also covers filtering,
 * focus, a show-all-files toggle and info bar support. Refresh comes in synchronous and async
 * forms, each taking an optional callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IProjectUIService : IInfoBarService
    {
        void AddToolbarControl(ControlDescription control);

        Task RefreshAsync(System.Action callback = null);
        void Refresh(System.Action callback = null);
        event System.EventHandler RefreshCompleted;

        event System.EventHandler BadgesUpdated;

        event System.EventHandler<ProjectItemDragEventArgs> ProjectItemDragged;

        Task RefreshItemsBadgesAsync(IEnumerable<IProjectItem> items);

        Task RefreshItemIconOpacityAsync(IEnumerable<IProjectItem> items);

        Task RefreshItemIconAsync(IEnumerable<IProjectItem> items);

        Task RefreshItemsIsDistinctAsync(IEnumerable<IProjectItem> items);

        Task RefreshItemsAsync(IEnumerable<IProjectItem> items);

        bool ShowAllFiles { get; set; }

        /// <summary>
        /// Returns the items that match the given predicate.
        /// </summary>
        IEnumerable<IProjectItem> GetItems(System.Func<IProjectItem, bool> condition);

        void Focus();
    }
}
