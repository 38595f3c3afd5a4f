using System;

namespace UiPath.Studio.Contracts.FileSystem
{
    public sealed class BeginAccessEventArgs : EventArgs
    {
        public BeginAccessEventArgs(System.IO.Abstractions.FileSystemInfoBase item, BeginAccessResult result)
        {
            this.Result = result;
            this.Item = item;
        }

        /// <summary>
        /// Gets the item for which the access has been requested.
        /// </summary>
        public System.IO.Abstractions.FileSystemInfoBase Item { get; }

        /// <summary>
        /// Gets the result of the operation.
        /// </summary>
        public BeginAccessResult Result { get; }
    }
}
