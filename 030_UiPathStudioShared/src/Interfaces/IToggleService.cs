/*
 * Contract for a group of related show or hide toggles: it hands out its toggle view models,
 * raises ShowChanged and is disposable.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Interfaces
{
    /// <summary>
    /// Handles logic for multiple similar toggles (show/hide logic)
    /// </summary>
    public interface IToggleService : IDisposable
    {
        event EventHandler ShowChanged;
        IEnumerable<IToggleViewModel> Get();
    }
}
