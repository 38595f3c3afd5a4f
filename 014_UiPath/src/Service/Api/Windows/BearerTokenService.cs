/*
 * Attaches a bearer token to every request sent through the handler it creates, and retries once
 * with a refreshed token when the server answers 401 Unauthorized. The token is cached per service
 * and shared by all of its handlers. It is fetched through the supplied getToken callback, under
 * an async lock, so concurrent requests never fetch at the same time.
 */
using Nito.AsyncEx;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
namespace UiPath.Service.Api.Windows
{
    public class BearerTokenService : IBearerTokenHandlerFactory
    {
        private readonly AsyncLock _tokenLock = new AsyncLock();
        private string _token;
        private readonly Func<CancellationToken, Task<string>> _getToken;

        public BearerTokenService(Func<CancellationToken, Task<string>> getToken)
        {
            _getToken = getToken;
        }

        public HttpMessageHandler CreateBearerTokenHandler(HttpMessageHandler inner) => new BearerTokenHandler(inner, this);

        internal async Task<HttpResponseMessage> SendAsync(InnerSend innerSend, HttpRequestMessage request, CancellationToken ct)
        {
            // Passing null fetches a token only when none is cached yet; after that, the cached
            // token is reused.
            string tokenForRequest = await GetOrRefreshToken(null);
            var response = await Send(tokenForRequest);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Dispose();
                // Passing the rejected token refreshes only if no other request has already
                // replaced it, so concurrent 401s cause a single fetch. Example: two requests fail
                // with token A; the first swaps in B, and the second sees B and reuses it.
                string updatedToken = await GetOrRefreshToken(tokenForRequest);
                response = await Send(updatedToken);
            }
            return response;

            async Task<string> GetOrRefreshToken(string tokenUsedInRequest)
            {
                using (await _tokenLock.LockAsync(ct))
                {
                    if (_token == tokenUsedInRequest)
                    {
                        _token = await _getToken(ct);
                    }
                    return _token;
                }
            }
            async Task<HttpResponseMessage> Send(string token)
            {
                // Replaces any existing Authorization header, so the retry carries the updated
                // token.
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                return await innerSend(request, ct);
            }
        }

        private class BearerTokenHandler : DelegatingHandler
        {
            private readonly BearerTokenService _tokenService;
            public BearerTokenHandler(HttpMessageHandler inner, BearerTokenService tokenService) : base(inner) => _tokenService = tokenService;
            /// <summary>
            /// Routes each send through the service, passing the base send so that both the first
            /// attempt and the retry reach the inner handler.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct) => 
                _tokenService.SendAsync(base.SendAsync, request, ct);
        }

        internal delegate Task<HttpResponseMessage> InnerSend(HttpRequestMessage request, CancellationToken ct);
    }
}
