/*
 * Chains caller callbacks onto the HTTP client instrumentation's enrich hooks. Any earlier hook is
 * kept and runs after the new one. After the caller's callback, each chained hook injects the
 * current trace context into the outgoing request's headers through the current propagator.
 * EnrichOnHttpRequestOut picks the request hook that matches the running framework and passes only
 * the activity to the caller.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using OpenTelemetry.Instrumentation.Http;

namespace UiPath.OpenTelemetry
{
    /// <summary>
    /// Extensions for <see cref="HttpClientTraceInstrumentationOptions"/>.
    /// </summary>
    public static class HttpInstrumentationExtensions
    {
        /// <summary>
        /// Configures a callback action, which executes whenever the instrumented library creates a span
        /// for an outgoing HTTP request, and injects the trace context into the request headers.
        /// </summary>
        /// <param name="options">The <see cref="HttpClientTraceInstrumentationOptions"/> to configure.</param>
        /// <param name="enrich">An action which can be used to modify activity based on the HTTP request.</param>
        public static HttpClientTraceInstrumentationOptions EnrichOnHttpRequestOut(
            this HttpClientTraceInstrumentationOptions options,
            Action<Activity> enrich
        )
        {
            // A null callback leaves the options untouched, so no injection is added either.
            if (enrich is null)
            {
                return options;
            }

            // When RuntimeChecker.IsNetFramework is true, the HttpWebRequest hook is used;
            // otherwise the HttpRequestMessage hook is used. In both cases the request argument is
            // ignored and only the activity reaches the callback.
            if (RuntimeChecker.IsNetFramework)
            {
                EnrichFromHttpWebRequest(
                    options,
                    (Activity a, HttpWebRequest r) =>
                    {
                        enrich?.Invoke(a);
                    }
                );
            }
            else
            {
                EnrichFromHttpRequestMessage(
                    options,
                    (Activity a, HttpRequestMessage r) =>
                    {
                        enrich?.Invoke(a);
                    }
                );
            }

            return options;
        }

        /// <summary>
        /// Configures a callback action, which executes whenever the instrumented library creates a span
        /// for an outgoing <see cref="HttpWebRequest"/>, and injects the trace context into the request headers.
        /// </summary>
        /// <param name="options">The <see cref="HttpClientTraceInstrumentationOptions"/> to configure.</param>
        /// <param name="enrich">An action which can be used to modify activity based on the HTTP request.</param>
        public static HttpClientTraceInstrumentationOptions EnrichFromHttpWebRequest(
            this HttpClientTraceInstrumentationOptions options,
            Action<Activity, HttpWebRequest> enrich
        )
        {
            // The new delegate wraps the previous one rather than replacing it. Several calls
            // therefore stack, with the newest callback running first.
            options.EnrichWithHttpWebRequest = CreateEnrichDelegate(
                options.EnrichWithHttpWebRequest,
                enrich
            );
            return options;
        }

        /// <summary>
        /// Configures a callback action, which executes whenever the instrumented library creates a span
        /// for an outgoing <see cref="HttpRequestMessage"/>, and injects the trace context into the request headers.
        /// </summary>
        /// <param name="options">The <see cref="HttpClientTraceInstrumentationOptions"/> to configure.</param>
        /// <param name="enrich">An action which can be used to modify activity based on the HTTP request.</param>
        public static HttpClientTraceInstrumentationOptions EnrichFromHttpRequestMessage(
            this HttpClientTraceInstrumentationOptions options,
            Action<Activity, HttpRequestMessage> enrich
        )
        {
            options.EnrichWithHttpRequestMessage = CreateEnrichDelegate(
                options.EnrichWithHttpRequestMessage,
                enrich
            );
            return options;
        }

        /// <summary>
        /// Configures a callback action, which executes whenever the instrumented library receives
        /// an <see cref="HttpWebResponse"/>.
        /// </summary>
        /// <param name="options">The <see cref="HttpClientTraceInstrumentationOptions"/> to configure.</param>
        /// <param name="enrich">An action which can be used to modify activity based on the HTTP response.</param>
        public static HttpClientTraceInstrumentationOptions EnrichFromHttpWebResponse(
            this HttpClientTraceInstrumentationOptions options,
            Action<Activity, HttpWebResponse> enrich
        )
        {
            // Response hooks go through the same chaining and also call the propagator, with the
            // response as the carrier. The setter below matches only request types, so nothing is
            // written to a response.
            options.EnrichWithHttpWebResponse = CreateEnrichDelegate(
                options.EnrichWithHttpWebResponse,
                enrich
            );
            return options;
        }

        /// <summary>
        /// Configures a callback action, which executes whenever the instrumented library receives
        /// an <see cref="HttpResponseMessage"/>.
        /// </summary>
        /// <param name="options">The <see cref="HttpClientTraceInstrumentationOptions"/> to configure.</param>
        /// <param name="enrich">An action which can be used to modify activity based on the HTTP response.</param>
        public static HttpClientTraceInstrumentationOptions EnrichFromHttpResponseMessage(
            this HttpClientTraceInstrumentationOptions options,
            Action<Activity, HttpResponseMessage> enrich
        )
        {
            // As with the other response hook, the propagator is called but the setter writes
            // nothing to a response message.
            options.EnrichWithHttpResponseMessage = CreateEnrichDelegate(
                options.EnrichWithHttpResponseMessage,
                enrich
            );
            return options;
        }

        /// <summary>
        /// A null callback returns the previous hook unchanged, which may itself be null. Otherwise
        /// the order is: caller callback, trace context injection, then the previous hook.
        /// </summary>
        private static Action<Activity, T> CreateEnrichDelegate<T>(
            Action<Activity, T> previousEnrich,
            Action<Activity, T> enrich
        )
        {
            if (enrich is null)
            {
                return previousEnrich;
            }

            // Workaround that allows the trace context to flow to downstream HttpClient calls (injection)

            // extracted to prevent a per-call virtual invocation
            var propagator = DistributedContextPropagator.Current;
            // The propagator is read when the hook is created, not per request, so a later change
            // to DistributedContextPropagator.Current does not affect hooks that already exist.
            return (activity, request) =>
            {
                // The caller's callback runs before injection, so changes it makes to the activity
                // are reflected in the injected context.
                enrich(activity, request);

                // Adapted from
                // https://github.com/open-telemetry/opentelemetry-dotnet-contrib/blob/1d3e962a59aab024e0b08e8c1c3a11d8cae17970/src/OpenTelemetry.Instrumentation.Http/HttpClientInstrumentationListener.cs#L335-L336

                propagator.Inject(
                    activity,
                    request!,
                    static (carrier, fieldName, fieldValue) =>
                    {
                        // The carrier is the request object passed to the hook; any other type
                        // leaves the request unchanged.
                        switch (carrier)
                        {
                            case HttpWebRequest httpWebRequest:
                                // Set replaces an existing header of the same name instead of
                                // adding a second value.
                                httpWebRequest.Headers.Set(fieldName, fieldValue);
                                break;

                            case HttpRequestMessage httpRequestMessage:
                                // The removal first makes Add replace a header that is already
                                // present instead of appending to it.
                                httpRequestMessage.Headers.Remove(fieldName);
                                httpRequestMessage.Headers.Add(fieldName, fieldValue);
                                break;
                        }
                    }
                );

                // The earlier hook runs last and already sees the injected headers.
                previousEnrich?.Invoke(activity, request);
            };
        }
    }
}
