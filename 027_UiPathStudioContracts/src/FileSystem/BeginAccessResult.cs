using System;

namespace UiPath.Studio.Contracts.FileSystem
{
    public sealed class BeginAccessResult : IBeginAccessResult, IDisposable
    {
        /// <summary>
        /// The access mode of the edit operation.
        /// </summary>
        public AccessMode? AccessMode { get; set; }

        /// <summary>
        /// Returns a value determining if an issue occured during the access attempt.
        /// </summary>
        public bool IsCanceled { get; set; } = false;

        /// <summary>
        /// Returns true if a file was modified as a result of the access operation.
        /// </summary>
        public bool IsFileModified { get; set; } = false;

        /// <summary>
        /// Returns a scope token, if the item was an editing scope.
        /// </summary>
        public IDisposable EditingScopeToken { get; set; }

        public void Cancel()
        {
            IsCanceled = true;
            AccessMode = null;
        }

        public void Dispose()
        {
            EditingScopeToken?.Dispose();
            EditingScopeToken = null;
        }
    }
}
