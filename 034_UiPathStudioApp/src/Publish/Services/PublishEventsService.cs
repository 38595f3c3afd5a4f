/*
 * Raises events for the stages of a publish: executing, confirmed, canceled, preview completed and
 * completed. Canceled, executing and the synchronous completed event run their handlers inline.
 * Confirmed, preview completed and the async completed event are awaited through InvokeAsync.
 * NotifyCompleted and NotifyCompletedAsync raise separate events, so reaching subscribers of both
 * kinds takes both calls.
 */
using System;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.App.Publish.Services.Interfaces;

namespace UiPath.Studio.App.Publish.Services;

public sealed class PublishEventsService : IPublishEventsService
{
    public event EventHandler? PublishCanceled;
    public event EventHandler<PublishCompletedArgs>? PublishCompleted;
    public event AsyncEventHandler<PublishCompletedArgs>? PublishCompletedAsync;
    public event AsyncEventHandler<PublishConfirmedEventArgs>? PublishConfirmed;
    public event EventHandler? PublishExecuting;
    public event AsyncEventHandler<PreviewPublishCompletedArgs>? PreviewPublishCompleted;

    public void NotifyCanceled()
    {
        PublishCanceled?.Invoke(this, EventArgs.Empty);
    }

    public void NotifyCompleted(PublishCompletedArgs args)
    {
        PublishCompleted?.Invoke(this, args);
    }

    public async Task NotifyCompletedAsync(PublishCompletedArgs args)
    {
        // With no subscribers the null-conditional yields null, so the coalesce awaits an already
        // completed task instead of awaiting null.
        await (PublishCompletedAsync?.InvokeAsync(this, args) ?? Task.CompletedTask);
    }

    public void NotifyExecuting()
    {
        PublishExecuting?.Invoke(this, EventArgs.Empty);
    }

    public async Task NotifyConfirmed(PublishConfirmedEventArgs args)
    {
        await (PublishConfirmed?.InvokeAsync(this, args) ?? Task.CompletedTask);
    }

    public async Task NotifyPreviewPublishCompleted(PreviewPublishCompletedArgs args)
    {
        await (PreviewPublishCompleted?.InvokeAsync(this, args) ?? Task.CompletedTask);
    }
}
