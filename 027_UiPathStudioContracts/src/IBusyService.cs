/*
 * Starts busy periods: each Begin overload returns a disposable scope. IsBusy, StateChanged and
 * HasScopeWithTag report the current state, and SetStatus updates the status text with an optional
 * high-priority flag.
 */
using System;
using System.Threading;

namespace UiPath.Studio.Contracts
{
    public interface IBusyService
    {
        event EventHandler StateChanged;

        bool IsBusy { get; }

        IBusyScope Begin(BusyArgs args);
        IBusyScope Begin(string status, CancellationTokenSource cts = null);
        IBusyScope Begin(string status, string uiElementName, CancellationTokenSource cts = null);


        bool HasScopeWithTag(string tag);

        void SetStatus(string status, bool uiaHighPrio = false);
    }
}
