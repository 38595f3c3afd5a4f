/*
 * Brings an Actipro docking ToolWindow forward when the view model of the UserControl it hosts
 * raises ActivateTriggered. Because it builds on BehaviorBase, subscriptions are made on attach
 * and load and removed on unload and detach. If the DataContext already implements
 * ITriggerActivate, the behavior subscribes to it directly. Otherwise it waits for
 * DataContextChanged and moves its subscription from the old view model to the new one.
 */
using ActiproSoftware.Windows.Controls.Docking;
using System;
using System.Windows;
using System.Windows.Controls;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Behaviors
{
    public class ToolWindowActivateBehavior : BehaviorBase<UserControl>
    {
        protected override void Initialize()
        {
            base.Initialize();

            if (AssociatedObject.DataContext is ITriggerActivate viewModel)
            {
                viewModel.ActivateTriggered += ViewModel_ActivateTriggered;
            }
            else
            {
                // DataContextChanged is watched only in this branch; from then on the handler
                // follows each later swap.
                AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
            }
        }

        protected override void Clear()
        {
            base.Clear();
            // Removed unconditionally so that either Initialize branch is undone.
            AssociatedObject.DataContextChanged -= AssociatedObject_DataContextChanged;
            if (AssociatedObject.DataContext is ITriggerActivate viewModel)
            {
                viewModel.ActivateTriggered -= ViewModel_ActivateTriggered;
            }
        }

        private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is ITriggerActivate oldViewModel)
            {
                oldViewModel.ActivateTriggered -= ViewModel_ActivateTriggered;
            }
            if (AssociatedObject.DataContext is ITriggerActivate viewModel)
            {
                viewModel.ActivateTriggered += ViewModel_ActivateTriggered;
            }
        }

        private void ViewModel_ActivateTriggered(object sender, EventArgs e)
        {
            try
            {
                // Acts only when the control is not currently visible and its direct logical
                // Parent is a ToolWindow.
                if (AssociatedObject != null && !AssociatedObject.IsVisible && AssociatedObject.Parent is ToolWindow parentToolWindow)
                {
                    parentToolWindow.Activate(false);
                }
            }
            catch { }
        }
    }
}
