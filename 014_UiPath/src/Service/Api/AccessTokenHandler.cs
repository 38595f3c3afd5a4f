/*
 * Delegating HTTP handler that calls a token callback before every outgoing request and attaches
 * the result as a Bearer authorization header.
 */
using System.Net.Http.Headers;
using UiPath.Shared.RequestHandling;

namespace UiPath.Service.Api;

/// <summary>
/// Used to send the Orchestrator Access Token to the Robot.
/// </summary>
public sealed class AccessTokenHandler : DelegatingHandler
{
    private readonly Func<CancellationToken, Task<string>> _getToken;
    public AccessTokenHandler(HttpMessageHandler inner, Func<CancellationToken, Task<string>> getToken) : base(inner)
        => _getToken = getToken;

    public AccessTokenHandler(Func<CancellationToken, Task<string>> getToken)
        : this(new RobotHttpHandler(), getToken) { }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // The token is fetched per request, so a changed token is picked up without rebuilding the
        // handler; an empty or null result leaves the request's headers untouched.
        var accessToken = await _getToken(cancellationToken);
        if (accessToken is { Length: > 0 })
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }
        return await base.SendAsync(request, cancellationToken);
    }
}
