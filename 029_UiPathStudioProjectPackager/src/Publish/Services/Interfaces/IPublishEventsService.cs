using System;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    /// <summary>
    /// This service is used to post events during publish lifecycle.
    /// </summary>
    public interface IPublishEventsService
    {
        /// <summary>
        /// This event is triggered whenever a publish execution process is started (from the moment the user presses the publish button).
        /// </summary>
        event EventHandler PublishExecuting;

        /// <summary>
        /// This event is triggered whenever a publish cancellation process is thrown.
        /// </summary>
        event EventHandler PublishCanceled;

        /// <summary>
        /// This event is triggered whenever the package is created (completed) result and the user clicks on the publish button or cancel button.
        /// </summary>
        event EventHandler PublishConfirmed;

        /// <summary>
        /// This event is triggered whenever the preview publish process is finished. The package is created but not yet published.
        /// </summary>
        event AsyncEventHandler<PreviewPublishCompletedArgs> PreviewPublishCompleted;

        /// <summary>
        /// This event is triggered whenever the package was officially published.
        /// </summary>
        event EventHandler<PublishCompletedArgs> PublishCompleted;

        /// <summary>
        /// Call this method to notify other services that the publish execution was canceled.
        /// </summary>
        void NotifyCanceled();

        /// <summary>
        /// Call this method to notify other services that the publish was confirmed.
        /// </summary>
        void NotifyConfirmed();

        /// <summary>
        /// Call this method to notify other services that publish execution process started.
        /// </summary>
        void NotifyExecuting();

        /// <summary>
        /// Call this method to notify other services that the preview publish was completed.
        /// </summary>
        /// <param name="args">Args (options).</param>
        Task NotifyPreviewPublishCompleted(PreviewPublishCompletedArgs args);

        /// <summary>
        /// Call this method to notify other services that publish was completed.
        /// </summary>
        /// <param name="args">Args (options).</param>
        void NotifyCompleted(PublishCompletedArgs args);
    }
}
