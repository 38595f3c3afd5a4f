using System;
using System.Security;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.App.Publish.Services.Interfaces
{
    public sealed class PublishCompletedArgs
    {
        public bool Success { get; set; }
        public IPublishSettings Settings { get; set; }
        public PublishResult Result { get; set; }
    }

    /// <summary>
    /// Options passed along the Preview Publish event
    /// </summary>
    public sealed class PreviewPublishCompletedArgs
    {
        /// <summary>
        /// Actual event args. If null, the event will be handled already.
        /// </summary>
        public PublishCompletedArgs CompletedArgs { get; set; }

        /// <summary>
        /// Optional summary of preview packages or error details.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// If true, the event will not show a successful dialog. Suitable for when preview doesn't have packages to create.
        /// </summary>
        public bool Handled { get; set; }
    }

    public sealed class PublishConfirmedEventArgs : EventArgs
    {
        public PublishOutputType PublishOutputType { get; set; }
        public string UpdatedFilesFolder { get; set; }
    }
}
