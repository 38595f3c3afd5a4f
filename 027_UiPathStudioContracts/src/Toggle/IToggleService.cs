/*
 * Supplies toggle view models and a ShowChanged event; disposable, so the holder releases it.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Toggle
{
    public interface IToggleService : IDisposable
    {
        event EventHandler ShowChanged;

        IEnumerable<IToggleViewModel> Get();
    }
}
