/*
 * Lets publish stages signal cancellation, confirmation, execution, completion and a preview of
 * completion to subscribers through events. Each Notify method raises its event only when it has
 * handlers. The preview is awaited, so one stage can wait for its asynchronous listeners before it
 * goes on.
 */
using System;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    internal sealed class PublishEventsService : IPublishEventsService
    {
        public event EventHandler PublishCanceled;
        public event EventHandler<PublishCompletedArgs> PublishCompleted;
        public event EventHandler PublishConfirmed;
        public event EventHandler PublishExecuting;
        public event AsyncEventHandler<PreviewPublishCompletedArgs> PreviewPublishCompleted;

        public void NotifyCanceled()
        {
            PublishCanceled?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyCompleted(PublishCompletedArgs args)
        {
            PublishCompleted?.Invoke(this, args);
        }

        public void NotifyExecuting()
        {
            PublishExecuting?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyConfirmed()
        {
            PublishConfirmed?.Invoke(this, EventArgs.Empty);
        }

        public async Task NotifyPreviewPublishCompleted(PreviewPublishCompletedArgs args)
        {
            // With no subscribers the null-conditional yields null, and the fallback to a
            // completed task keeps the await from failing.
            await (PreviewPublishCompleted?.InvokeAsync(this, args) ?? Task.CompletedTask);
        }
    }
}
