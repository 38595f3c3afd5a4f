using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Application
{
    public interface ICrossDomainWindowUtils
    {
        /// <summary>
        /// assigns the specified window as the owner to the next new window opened from a different domain
        /// </summary>
        /// <param name="owner">the handle of the owner window</param>
        /// <param name="ct">used to release control if no window is opened</param>
        /// <param name="namespaceFilter">only consider windows to the namespaces specified in this list</param>
        Task SetOwnerForNextNewWindow(nint owner, CancellationToken ct, IReadOnlyCollection<string> namespaceFilter = null);
    }
}
