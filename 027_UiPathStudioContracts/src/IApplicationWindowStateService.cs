/*
 * Reads and sets the main window state, sync or async, signals changes by event, and reports the
 * minimize-on-run setting.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public interface IApplicationWindowStateService
    {
        WindowState WindowState { get; }

        event EventHandler<WindowState> WindowStateChanged;

        void SetMainWindowState(WindowState state);
        Task SetMainWindowStateAsync(WindowState state);

        bool MinimizeOnRun { get; }
    }
}
