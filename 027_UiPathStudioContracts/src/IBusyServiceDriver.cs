/*
 * Driver view of the busy service: enumerate scopes, clear scopes by mode, and register a
 * behaviour for each mode.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IBusyServiceDriver : IBusyService
    {
        IEnumerable<IBusyScope> BusyScopes { get; }
        void ClearScopes(BusyMode mode);
        void RegisterBehavior(BusyMode mode, IBusyBehavior behavior);
    }
}
