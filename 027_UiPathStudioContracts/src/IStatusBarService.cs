using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IStatusBarItemViewModel
    {
        double OrderNumber { get; }
        bool IsVisible { get; }

        /// <summary>
        /// The event is executed after the status bar item is registered.
        /// </summary>
        void OnItemRegistered();

        /// <summary>
        /// The event is executed after the status bar item is unregistered.
        /// </summary>
        void OnItemUnregistered();
    }

    public interface IStatusBarService
    {
        event EventHandler<ProjectLoadStatusEventArgs> StatusChanged;

        event EventHandler StatusBarItemsChanged;

        void SetStatus(string status);

        IEnumerable<IStatusBarItemViewModel> CustomStatusBarItems { get; }
        void RegisterStatusBarItem(IStatusBarItemViewModel statusBarItemViewModel, string key);
        void UnregisterStatusBarItem(string key);
    }
}
