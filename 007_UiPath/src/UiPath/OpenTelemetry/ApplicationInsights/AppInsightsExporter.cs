/*
 * Exports OpenTelemetry activities to Application Insights by turning each recorded Activity into
 * an event, request or dependency item and sending it through a TelemetryClient. Export(batch)
 * passes each activity to the private Export router, which picks one Track method. Every Track
 * method builds its item and calls FillInTelemetry for timing, trace ids, cloud role and custom
 * properties before tracking it. TelemetryClient instances and their endpoint URLs live in static
 * dictionaries keyed by options equality, so exporters built from equal options share one client.
 * Flushing waits on that client with a timeout, and shutdown sets a flag that makes later exports
 * fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using OpenTelemetry;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using UiPath.OpenTelemetry.ApplicationInsights.Internals;

namespace UiPath.OpenTelemetry.ApplicationInsights
{
    using TelemetryClient = Microsoft.ApplicationInsights.TelemetryClient;

    internal sealed class AppInsightsExporter : BaseExporter<Activity>
    {
        /// <summary>
        /// Response codes used by TrackRequest when the activity has no http.response.status_code
        /// tag: 200 when Success is true or unset, 400 when it was set false.
        /// </summary>
        public const string DefaultResponseCode = "200";
        public const string DefaultNonSuccessResponseCode = "400";

        /// <summary>
        /// Keys that CopyTags never copies into custom properties, whether they come from baggage
        /// or tags; the HTTP method and status code are read into dedicated fields by
        /// TrackHttpCallDependency and TrackRequest instead.
        /// </summary>
        private static readonly HashSet<string> TagsToSkip = new()
        {
            "http.host",
            "otel.status_code",
            "http.request.method",
            "http.response.status_code",
            "url.full",
            "service.instance.id",
            "service.name",
            "server.address",
            "server.port",
        };

        private readonly TelemetryClient _telemetryClient;
        private readonly Serializer _serializer;
        private readonly ApplicationInsightsExporterOptions _options;
        /// <summary>
        /// ParentProvider is read only inside these factories, at first use and not in the
        /// constructor. The service name and instance serve as fallbacks when an activity has none
        /// of its own, and a missing attribute yields the default pair, whose Value is null.
        /// </summary>
        private readonly Lazy<Resource> _resource;
        private readonly Lazy<object?> _resourceServiceName;
        private readonly Lazy<object?> _resourceServiceInstance;
        /// <summary>
        /// Endpoint of the shared client, used to drop HTTP activities aimed at Application
        /// Insights itself; null when the channel address is not an absolute URI.
        /// </summary>
        private readonly Uri? _appInsightsEndpointUrl;
        
        private bool _isShutdown;

        /// <summary>
        /// Guards both dictionaries; the lookup and build in the constructor run under it, so equal
        /// options never build two clients.
        /// </summary>
        private static readonly object ClientsLock = new();
        private static readonly Dictionary<ApplicationInsightsExporterOptions, TelemetryClient> Clients = new ();
        private static readonly Dictionary<ApplicationInsightsExporterOptions, Uri?> Endpoints = new ();
        
        public AppInsightsExporter(ApplicationInsightsExporterOptions options, Serializer serializer)
        {
            _resource = new Lazy<Resource>(() => ParentProvider.GetResource());
            _resourceServiceName = new Lazy<object?>(() => _resource.Value.Attributes.FirstOrDefault(a => a.Key == "service.name").Value);
            _resourceServiceInstance = new Lazy<object?>(() => _resource.Value.Attributes.FirstOrDefault(a => a.Key == "service.instance.id").Value);

            lock (ClientsLock)
            {
                // Reuses the client of an earlier exporter with equal options; otherwise builds
                // one, which also records its endpoint in Endpoints before the lookup below.
                if (!Clients.TryGetValue(options, out _telemetryClient!))
                {
                    Clients[options] = _telemetryClient = BuildTelemetryClient();
                }

                Endpoints.TryGetValue(options, out _appInsightsEndpointUrl);
            }
            
            _serializer = serializer;
            _options = options;
            
            TelemetryClient BuildTelemetryClient()
            {
                var config = BuildConfiguration(options);
                // Builds the processor chain after BuildConfiguration registered adaptive sampling
                // or the custom processor, so those processors are part of it.
                config.TelemetryProcessorChainBuilder.Build();
                config.TelemetryChannel.DeveloperMode = options.DeveloperMode;
                var telemetryClient = new TelemetryClient(config);
                // Each new client gets a fresh random session id, shared by every exporter that
                // reuses it.
                telemetryClient.Context.Session.Id = Guid.NewGuid().ToString();
                // A missing or relative address leaves endpoint null, which turns off the
                // self-traffic check in TrackHttpCallDependency.
                Uri.TryCreate(config.TelemetryChannel.EndpointAddress, UriKind.Absolute, out var endpoint);
                Endpoints[options] = endpoint;
                return telemetryClient;
            }
        }

        internal static TelemetryConfiguration BuildConfiguration(ApplicationInsightsExporterOptions options)
        {
            // A custom Configure delegate replaces DefaultConfigure entirely, so ConnectionString
            // and MaxTelemetryItemsPerSecond are applied only if the delegate applies them; the
            // custom processor is added either way, after the delegate.
            var config = TelemetryConfiguration.CreateDefault();
            (options.Configure ?? DefaultConfigure)(options, config);
            if (options.CustomProcessor is not null)
                CustomTelemetryProcessor.Configure(config, options.CustomProcessor);

            return config;
        }

        internal static void DefaultConfigure(ApplicationInsightsExporterOptions options, TelemetryConfiguration config)
        {
            config.ConnectionString = options.ConnectionString;
            if (options.MaxTelemetryItemsPerSecond.HasValue)
                config.TelemetryProcessorChainBuilder.UseAdaptiveSampling(options.MaxTelemetryItemsPerSecond.Value);
        }
        
        /// <summary>
        /// Flushes the shared client and reports whether it finished in time. The token cancels
        /// after timeoutMilliseconds, and a non-negative timeout also gets a 20 ms grace: timeout
        /// 1000 with 5 ms elapsed waits up to 1015 ms, and once elapsed time passes the timeout the
        /// wait is clamped to 20 ms. A negative timeout skips the bounded wait and awaits the flush
        /// directly. Task.Run with GetResult blocks the caller until the async work ends.
        /// </summary>
        private bool ForceFlushImpl(int timeoutMilliseconds)
        {
            using var cts = new CancellationTokenSource(timeoutMilliseconds);

            var stopwatch = Stopwatch.StartNew();

            return Task.Run(async () =>
            {
                var flushTask = _telemetryClient.FlushAsync(cts.Token);
                
                if (timeoutMilliseconds >= 0)
                {
                    var remainingTime = timeoutMilliseconds - (int)stopwatch.ElapsedMilliseconds + 20;
                    if (remainingTime <= 20)
                    {
                        remainingTime = 20;
                    }
                    
                    await Task.WhenAny(flushTask, Task.Delay(remainingTime));

                    if (!flushTask.IsCompleted)
                    {
                        Trace.TraceWarning("AppInsightsExporter: timeout completed before AppInsightsClient flush!!!");
                        // A flush still running after the wait counts as failure, and the flush
                        // task is left running.
                        return false;
                    }
                }

                try
                {
                    return await flushTask;
                }
                catch (OperationCanceledException)
                {
                    // Cancellation by the token is reported as an unfinished flush rather than
                    // thrown.
                    return false;
                }
            }).GetAwaiter().GetResult();

        }

        /// <summary>
        /// Unrecorded activities are skipped, and the checks run in order, so a custom event or
        /// HTTP request is handled as such whatever its Kind. Server and Consumer spans become
        /// requests, and so do Internal spans unless ExportActivityKindInternalAsDependency is set.
        /// All other spans become dependencies.
        /// </summary>
        private void Export(Activity data)
        {
            if (!data.Recorded)
            {
                return;
            }
            
            if (data.IsCustomEvent())
            {
                TrackEvent(data);
                return;
            }

            if (data.IsHttpRequest())
            {
                TrackHttpCallDependency(data);
                return;
            }

            if (data.Kind is ActivityKind.Server or ActivityKind.Consumer || (data.Kind == ActivityKind.Internal && !_options.ExportActivityKindInternalAsDependency))
            {
                TrackRequest(data);
                return;
            }

            TrackDependency(data);
        }

        private void TrackEvent(Activity data)
        {
            var telemetry = new EventTelemetry
            {
                Name = data.OperationName,
            };
            
            FillInTelemetry(data, telemetry);

            _telemetryClient.TrackEvent(telemetry);
        }

        private void TrackHttpCallDependency(Activity data)
        {
            var uri = data.GetHttpUriOrDefault() ?? new Uri("service://" + GetServiceName(data));
            // A URI that is a base of the client's own ingestion endpoint marks the exporter's own
            // sends; clearing Recorded keeps them out, since Export skips unrecorded activities.
            if (_appInsightsEndpointUrl is not null && uri?.IsBaseOf(_appInsightsEndpointUrl) == true)
            {
                // communication with our own AI endpoint, ignore it
                data.UnsetRecordedFlag();
                return;
            }

            var method = data.GetTagItem("http.request.method")?.ToString();
            var statusCode = data.GetTagItem("http.response.status_code")?.ToString();
            
            var telemetry = new DependencyTelemetry
            {
                Name = method + " " + uri!.AbsolutePath,
                Target = uri.Authority,
                Type = "HTTP",
                Data = uri.ToString(),
                ResultCode = statusCode,
            };
            FillInTelemetry(data, telemetry);
            // Runs after FillInTelemetry because that sets Success from the span status; here it
            // is recomputed from the HTTP code, e.g. 404 gives false, 302 true, and a missing or
            // non-numeric code gives false.
            if (int.TryParse(statusCode, NumberStyles.Any, CultureInfo.InvariantCulture, out var statusCodeInt))
            {
                telemetry.Success = statusCodeInt < 400;
            }
            else
            {
                telemetry.Success = false;
            }

            // An error span status overrides a successful HTTP code.
            var status = data.GetStatus();
            if (status.StatusCode == StatusCode.Error)
            {
                telemetry.Success = false;
            }

            _telemetryClient.TrackDependency(telemetry);
        }

        private void TrackDependency(Activity data)
        {
            // ResultCode is the ActivityStatusCode name (Unset, Ok or Error); Type is InProc only
            // for Internal spans and null otherwise.
            var telemetry = new DependencyTelemetry
            {
                Name = data.OperationName,
                Target = data.OperationName,
                Type = data.Kind == ActivityKind.Internal ? "InProc" : null,
                ResultCode = data.Status.ToString(),
            };
            FillInTelemetry(data, telemetry);

            _telemetryClient.TrackDependency(telemetry);
        }

        private void TrackRequest(Activity data)
        {
            var telemetry = new RequestTelemetry
            {
                Name = data.OperationName,
                Url = data.GetHttpUriOrDefault(),
            };
            
            FillInTelemetry(data, telemetry);
            
            // Set after FillInTelemetry so Success is already derived from the span status when
            // the default code is chosen.
            telemetry.ResponseCode = data.GetTagItem("http.response.status_code")?.ToString()
                                     ?? (telemetry.Success == false ? DefaultNonSuccessResponseCode : DefaultResponseCode);
            
            _telemetryClient.TrackRequest(telemetry);
        }

        private void FillInTelemetry(Activity activity, ITelemetry telemetry)
        {
            telemetry.Timestamp = activity.StartTimeUtc;
            
            // Uses the W3C parent span id when there is one, otherwise the raw ParentId string,
            // which is null for a root activity.
            telemetry.Context.Operation.ParentId = activity.ParentSpanId == default ? activity.ParentId : activity.ParentSpanId.ToString();
            // The trace id becomes the operation id, so all spans of one trace share an operation.
            telemetry.Context.Operation.Id = activity.TraceId.ToString();
            
            var serviceName = GetServiceName(activity);
            // Per-activity values come first, and the lazy resource attributes are the fallback;
            // if both are null the role stays null.
            var serviceInstance = activity.GetServiceInstanceOrDefault() ?? _resourceServiceInstance.Value?.ToString();
            telemetry.Context.Cloud.RoleInstance = serviceInstance;
            telemetry.Context.Cloud.RoleName = serviceName;

            // Tags are copied first, then operation data, which applies only to request and
            // dependency items.
            CopyTags(activity, telemetry);
            CopyOperationData(activity, telemetry);
        }

        private string? GetServiceName(Activity activity)
        {
            return activity.GetServiceNameOrDefault() ?? _resourceServiceName.Value?.ToString();
        }

        private static void CopyOperationData(Activity data, ITelemetry telemetry)
        {
            // Event telemetry is not an OperationTelemetry and gets no duration, success or id.
            if (telemetry is not OperationTelemetry operation)
            {
                return;
            }

            operation.Duration = data.Duration;
            // Activity.Status takes precedence; when it is Unset the OpenTelemetry status from
            // GetStatus decides, and a status unset in both counts as success.
            operation.Success = data.Status switch
            {
                ActivityStatusCode.Ok => true,
                ActivityStatusCode.Error => false,
                _ => data.GetStatus().StatusCode switch
                {
                    StatusCode.Ok => true, 
                    StatusCode.Error => false,
                    _ => true,
                }
            };
            // The span id as operation id matches the ParentSpanId that child spans put in their
            // ParentId in FillInTelemetry.
            operation.Id = data.SpanId.ToHexString();
        }
        
        private void CopyTags(Activity data, ITelemetry telemetry)
        {
            // The event, dependency and request items built here all implement ISupportProperties,
            // so the cast holds for them.
            var customFieldsTags = ((ISupportProperties)telemetry).Properties;
            
            foreach (var baggageItem in data.Baggage)
            {
                if (TagsToSkip.Contains(baggageItem.Key))
                {
                    continue;
                }
                
                customFieldsTags[baggageItem.Key] = baggageItem.Value;
            }
            
            // Tags are written after baggage, so a tag overwrites a baggage item with the same
            // key; tag values go through Serializer, while baggage strings are copied as they are.
            foreach (var tag in data.TagObjects)
            {
                if (TagsToSkip.Contains(tag.Key))
                {
                    continue;
                }
                
                var processedValue = _serializer.Serialize(tag.Value);
                customFieldsTags[tag.Key] = processedValue;
            }

            // Written last, so it overrides any tag or baggage item named tracestate.
            if (data.TraceStateString is not null)
            {
                customFieldsTags["tracestate"] = data.TraceStateString;
            }
        }
        
        protected override bool OnShutdown(int timeoutMilliseconds)
        {
            // Set before flushing so batches arriving during or after shutdown are rejected by
            // Export; the flush result does not affect the return value.
            _isShutdown = true;
            
            Trace.TraceInformation("AppInsightsExporter is shutting down...");
            
            OnForceFlush(timeoutMilliseconds);
            
            return base.OnShutdown(timeoutMilliseconds);
        }

        protected override bool OnForceFlush(int timeoutMilliseconds)
        {
            // The non-short-circuit & runs the base flush even when the client flush fails.
            return ForceFlushImpl(timeoutMilliseconds) & base.OnForceFlush(timeoutMilliseconds);
        }

        /// <summary>
        /// One failing activity does not stop the rest of the batch, but any exception makes the
        /// whole batch report Failure.
        /// </summary>
        public override ExportResult Export(in Batch<Activity> batch)
        {
            if (_isShutdown)
                return ExportResult.Failure;
            
            var result = ExportResult.Success;
            foreach (var activity in batch)
            {
                try
                {
                    Export(activity);
                }
                catch
                {
                    result = ExportResult.Failure;
                }
            }

            return result;
        }
    }
}
