using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Toggle
{
    /// <summary>
    /// Loads and gets all available toggles.
    /// </summary>
    public interface IToggleServiceAggregator : IDisposable
    {
        event EventHandler ShowChanged;
        event EventHandler Added;

        void Add(IToggleService service);

        /// <summary>
        /// Gets all Toggles. If needed-run all services and load lazy loaded toggles from services.
        /// </summary>
        IEnumerable<IToggleViewModel> Get();
    }
}
