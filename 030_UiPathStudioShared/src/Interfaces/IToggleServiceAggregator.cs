/*
 * Collects toggle services, raising Added when one is added and ShowChanged when visibility
 * changes, and lists the toggles.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IToggleServiceAggregator : IDisposable
    {
        event EventHandler ShowChanged;
        event EventHandler Added;
        void Add(IToggleService service);
        IEnumerable<IToggleViewModel> Get();
    }
}
