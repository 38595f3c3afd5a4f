/*
 * Adds, removes, closes and hides tool windows, and lists them. DisableFloatingWindows returns an
 * IDisposable for the caller to hold and dispose.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IToolWindowService
    {
        IEnumerable<IToolWindow> Tools { get; }

        void AddToolWindow(IToolWindow window);
        void RemoveToolWindow(IToolWindow window);
        void CloseToolWindow(IToolWindow window);
        void SetToolWindowHiddenState(IToolWindow window, bool shouldHide);

        IDisposable DisableFloatingWindows();
    }
}
