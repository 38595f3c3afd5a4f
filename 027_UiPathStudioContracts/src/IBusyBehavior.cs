/*
 * Strategy that a busy service registers per mode: Init binds it to a scope, and later calls
 * update its status, its cancellation source and scope disposal.
 */
using System.Threading;

namespace UiPath.Studio.Contracts
{
    public interface IBusyBehavior
    {
        void Init(BusyArgs args, IBusyScope scope);
        void NotifyScopeDisposed(IBusyScope scope);
        void SetStatus(string status);

        void SetCancellation(CancellationTokenSource cts);
    }
}
