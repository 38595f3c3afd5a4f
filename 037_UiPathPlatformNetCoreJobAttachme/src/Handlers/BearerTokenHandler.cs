using System.Net.Http.Headers;
using UiPath.Robot.Activities.Api;

namespace UiPath.Platform.NetCore.JobAttachments.Handlers;

/// <summary>
/// Puts the robot's orchestration server token on each request, from the access provider of the
/// executor runtime the robot registers; without one the request goes out as is.
/// </summary>
internal class BearerTokenHandler : DelegatingHandler
{
    private const string OrchestratorScope = "orchestrator";

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var accessProvider = ServiceResolver.Default.Resolve<IExecutorRuntime>()?.AccessProvider;
        if (accessProvider != null)
        {
            var token = await accessProvider.GetAccessToken(OrchestratorScope, false, cancellationToken);
            if (!string.IsNullOrEmpty(token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        return await base.SendAsync(request, cancellationToken);
    }
}
