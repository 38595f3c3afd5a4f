/*
 * Runs a delegate, such as a modal dialog, with the command manager's keyboard events suspended,
 * and restores them when the delegate returns or throws. Both dialog helpers go through the
 * generic overload. The async overloads keep events suspended until the awaited task completes.
 */
using System;
using System.Activities.Presentation;
using System.Threading.Tasks;
using System.Windows;

using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.Utilities
{
    public static class WindowCommandsExtensions
    {
        public static bool? ShowDialogAndDisableCommands(this Window window, ICommandManager commandManager) =>
            commandManager.ExecuteWithCommandsDisabled(() => window.ShowDialog());

        public static bool ShowOkCancelAndDisableCommands(this WorkflowElementDialog window, ICommandManager commandManager) =>
            commandManager.ExecuteWithCommandsDisabled(() => window.ShowOkCancel());

        public static T ExecuteWithCommandsDisabled<T>(this ICommandManager commandManager, Func<T> func)
        {
            commandManager.RequestSuspendKeyboardEvents();
            // The restore is registered only after the suspend call returns. The using block runs
            // it even when func throws, so each suspend is paired with exactly one restore.
            using (new DisposableAction(() => commandManager.RequestRestoreKeyboardEvents()))
            {
                return func();
            }
        }

        public static void ExecuteWithCommandsDisabled(this ICommandManager commandManager, Action action)
        {
            commandManager.RequestSuspendKeyboardEvents();
            using (new DisposableAction(() => commandManager.RequestRestoreKeyboardEvents()))
            {
                action();
            }
        }

        public static async Task<T> ExecuteWithCommandsDisabledAsync<T>(this ICommandManager commandManager, Func<Task<T>> func)
        {
            commandManager.RequestSuspendKeyboardEvents();
            using (new DisposableAction(() => commandManager.RequestRestoreKeyboardEvents()))
            {
                // Awaiting inside the using delays the restore until the task completes; returning
                // the task unawaited would restore as soon as it started.
                return await func();
            }
        }

        public static async Task ExecuteWithCommandsDisabledAsync(this ICommandManager commandManager, Func<Task> func)
        {
            commandManager.RequestSuspendKeyboardEvents();
            using (new DisposableAction(() => commandManager.RequestRestoreKeyboardEvents()))
            {
                // Same pairing as above for tasks with no result: keyboard events stay suspended
                // until func's task finishes or faults.
                await func();
            }
        }
    }
}
