/*
 * Wraps a delegate so that a using block, or any owner of an IDisposable, runs it on disposal.
 */
using System;

namespace UiPath.Studio.Shared.Utilities
{
    /// <summary>
    /// Allows executing a delegate when instance is disposed.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private readonly Action _action;
        /// <summary>
        /// The cached shared instance behind Empty, created on first access.
        /// </summary>
        private static DisposableAction _empty;

        /// <summary>
        /// Creates a new DisposableAction with passed delegate
        /// </summary>
        /// <param name="action">Delegate to be called when this instance of DisposableAction is disposed.</param>
        /// <exception cref="ArgumentNullException">Triggered when <see cref="action"/> is null.</exception>
        public DisposableAction(Action action)
        {
            // A null action is rejected here, so Dispose can call the delegate without a check.
            _action = action ?? throw new ArgumentNullException(nameof(action));
        }

        /// <summary>
        /// Returns an IDisposable that does nothing when disposed.
        /// </summary>
        public static IDisposable Empty => _empty ?? (_empty = new DisposableAction(() => {}));

        /// <summary>
        /// Calls delegate passed at instantiation.
        /// </summary>
        public void Dispose()
        {
            // Runs the delegate on every call, so disposing twice runs it twice.
            _action();
        }
    }
}
