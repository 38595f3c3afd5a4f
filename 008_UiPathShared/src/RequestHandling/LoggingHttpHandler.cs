/*
 * Passes requests to an inner handler and traces each one's URI, status, duration, start time and
 * traceparent header, even when the call throws; a static hook can answer a request instead.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Shared.RequestHandling
{
    public class LoggingHttpHandler : DelegatingHandler
    {
        /// <summary>
        /// Shared by all instances; a non-null result is returned without calling the inner
        /// handler.
        /// </summary>
        public static Func<HttpRequestMessage, HttpResponseMessage> OnRequest { get; set; }

        /// <summary>
        /// With no inner handler, requests go to a new HttpClientHandler.
        /// </summary>
        public LoggingHttpHandler(HttpMessageHandler innerHandler = null)
            : base(innerHandler ?? new HttpClientHandler())
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;
            var start = DateTime.Now;

            try
            {
                var responseMessage = OnRequest?.Invoke(request);
                if (responseMessage != null) return responseMessage;

                response = await base.SendAsync(request, cancellationToken);
                return response;
            }
            finally
            {
                // Status stays empty when the hook answered or the send threw, since response is
                // still null.
                Trace.TraceInformation($"RequestUri:{request.RequestUri} Status:{response?.StatusCode} Duration:{DateTime.Now - start} Start:{start:O} Id:{Id(request)}");
            }

            // Uses the first traceparent value, or null when the header is absent.
            static string Id(HttpRequestMessage request) => request.Headers.TryGetValues("traceparent", out var traceparents)
                ? System.Linq.Enumerable.First(traceparents)
                : null;
        }
    }
}
