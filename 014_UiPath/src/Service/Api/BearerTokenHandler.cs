/*
 * Delegating HTTP handler that adds a Bearer token from a callback and, when the server answers
 * 401, asks the callback for a refreshed token and sends the same request once more.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared.RequestHandling;

namespace UiPath.Service.Api;

/// <summary>
/// Used to send the Orchestrator Access Token to the Robot.
/// </summary>
public sealed class BearerTokenHandler : DelegatingHandler
{
    private readonly Func<bool, CancellationToken, Task<string>> _getToken;

    public BearerTokenHandler(HttpMessageHandler inner, Func<bool, CancellationToken, Task<string>> getToken)
        : base(inner) => _getToken = getToken;

    public BearerTokenHandler(Func<bool, CancellationToken, Task<string>> getToken)
        : this(new RobotHttpHandler(), getToken) { }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var response = await SendWithToken(false);
        // Authorization stays null only when the callback gave no token and the caller set none,
        // so there is nothing to refresh.
        if (request.Headers.Authorization is null)
        {
            // delegation to the OS
            return response;
        }
        // Only one retry happens; a second 401 goes back to the caller.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            response.Dispose();
            response = await SendWithToken(true);
        }
        return response;

        // Passes refresh to the callback: false on the first attempt, true on the retry.
        async Task<HttpResponseMessage> SendWithToken(bool refresh)
        {
            var accessToken = await _getToken(refresh, cancellationToken);
            if (accessToken is { Length: > 0 })
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
