/*
 * An HTTP pipeline handler that tags every request with the UI language and applies a per-request
 * timeout. A timeout is reported as a TimeoutException instead of a cancellation.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Service.Api;
using UiPath.Studio.OnlineServices.Helpers;

namespace UiPath.Studio.OnlineServices.Services
{
    public sealed class LocalizationHttpClientHandler : DelegatingHandler
    {
        /// <summary>
        /// Used when the request carries no timeout of its own; this setting is shared by all
        /// instances.
        /// </summary>
        public static TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Wraps a BearerTokenHandler built from the token function as the inner handler.
        /// </summary>
        public LocalizationHttpClientHandler(Func<bool, CancellationToken, Task<string>> getAccTokenFunc) : base(new BearerTokenHandler(getAccTokenFunc))
        {
        }

        public LocalizationHttpClientHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using var cts = GetCancellationTokenSource(request, cancellationToken);
            // Sends the two-letter language code, for example "de" for the "de-DE" culture.
            request.Headers.Add("X-UIPATH-Localization", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            try
            {
                // Uses the linked token when a timeout applies; otherwise it uses the caller's
                // token.
                return await base.SendAsync(request, cts?.Token ?? cancellationToken);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                throw new TimeoutException();
            }
        }

        private static CancellationTokenSource GetCancellationTokenSource(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var timeout = request.GetTimeout() ?? DefaultTimeout;
            // An infinite timeout creates no linked source, so the caller's token alone governs
            // the request.
            if (timeout == Timeout.InfiniteTimeSpan)
            {
                return null;
            }

            // Linked to the caller's token so that either the caller or the timer can cancel the
            // request.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(timeout);
            return cts;
        }
    }
}
