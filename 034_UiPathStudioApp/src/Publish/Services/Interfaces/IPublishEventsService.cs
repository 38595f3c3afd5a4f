/*
 * Publish lifecycle notifications: each Notify method pairs with an event, and the Task-returning
 * ones match events with asynchronous handlers.
 */
using System;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Studio.App.Publish.Services.Interfaces;

public interface IPublishEventsService
{
    event EventHandler PublishExecuting;
    event AsyncEventHandler<PublishConfirmedEventArgs> PublishConfirmed;
    event EventHandler PublishCanceled;
    event AsyncEventHandler<PreviewPublishCompletedArgs> PreviewPublishCompleted;
    /// <summary>
    /// Completion has both a synchronous and an asynchronous event, each raised by its own Notify
    /// method.
    /// </summary>
    event EventHandler<PublishCompletedArgs> PublishCompleted;
    event AsyncEventHandler<PublishCompletedArgs> PublishCompletedAsync;
    void NotifyCanceled();
    Task NotifyConfirmed(PublishConfirmedEventArgs args);
    void NotifyExecuting();
    Task NotifyPreviewPublishCompleted(PreviewPublishCompletedArgs args);
    void NotifyCompleted(PublishCompletedArgs args);
    Task NotifyCompletedAsync(PublishCompletedArgs args);
}
