/*
 * Tests the packager's tracing and error pieces. Spans traced through E2ETracing reach an
 * in-memory exporter with their parent and error status. Suppression keeps HTTP calls out of the
 * export and keeps trace output out of the logger. A main scope continues a parent trace read from
 * environment variables and passes it to a child process's start info. Spans and custom events are
 * posted to an Application Insights ingestion endpoint served by an HttpListener. Exceptions built
 * by an ErrorSource carry a code, title and category that can be read back.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;
using OpenTelemetry.Trace;
using UiPath.ErrorInfo;
using UiPath.OpenTelemetry;
using UiPath.OpenTelemetry.ApplicationInsights;
using UiPath.OpenTelemetry.Contracts;
using UiPath.Packaging.E2ETracing;
using Xunit;

namespace UiPath.Tests;

// Not beside other tests: they start stand-in servers on free ports, which this class also takes.
[Collection(nameof(PackagerTests))]
public class TracingTests
{
    /// <summary>
    /// Starts the packager tracer with the given list as an in-memory exporter and with no initial
    /// delay for background processing; callers dispose the host with await using and call
    /// ForceFlush before reading the list.
    /// </summary>
    private static IActivityTracerHost StartTracer(List<Activity> exported) =>
        PackagerTracing.StartTracer(builder => builder
            .AddExporter(new global::OpenTelemetry.Exporter.InMemoryExporter<Activity>(exported))
            .WithActivityTracerOptions(_ => new ActivityTracer.Options { BackgroundProcessingInitialDelay = TimeSpan.Zero }),
            E2EConsts.ActivitySourceName);

    [Fact]
    public async Task TracedActivitiesReachTheExporterWithTheirParentAndStatus()
    {
        var exported = new List<Activity>();
        await using var host = StartTracer(exported);

        // The inner TraceActivity runs inside the outer callback, so its span is expected to be a
        // child of "Tracing.Outer"; its action throws, and Assert.Throws shows that the exception
        // leaves TraceActivity instead of being swallowed.
        await E2ETracing.Tracer.TraceActivity("Tracing.Outer", async outer =>
        {
            // Yielding first makes the rest of the callback run after an await, so the parent has
            // to stay current across the asynchronous hop.
            await Task.Yield();
            Assert.Throws<InvalidOperationException>(() =>
                E2ETracing.Tracer.TraceActivity((Action<Activity>)(_ => throw new InvalidOperationException("no feed"))));
        });
        // ForceFlush returns true once the export completes within the timeout; the assertions
        // below read the list only after that.
        Assert.True(await host.ForceFlush(TimeSpan.FromSeconds(10)));

        var outerSpan = Assert.Single(exported, a => a.OperationName == "Tracing.Outer");
        // The inner span gets no explicit name and is expected to be named after the calling test,
        // "TracingTests." plus the method name; matching on ParentSpanId proves the nesting.
        var innerSpan = Assert.Single(exported, a => a.OperationName == "TracingTests.TracedActivitiesReachTheExporterWithTheirParentAndStatus" && a.ParentSpanId == outerSpan.SpanId);
        // The thrown exception sets the span status to Error, and its message becomes the status
        // description.
        Assert.Equal(ActivityStatusCode.Error, innerSpan.Status);
        Assert.Equal("no feed", innerSpan.StatusDescription);
    }

    [Fact]
    public async Task SuppressedHttpCallsAreNotTraced()
    {
        var exported = new List<Activity>();
        await using var host = StartTracer(exported);
        // Nothing listens on a free port, so both GETs fail with HttpRequestException; the
        // unsuppressed one must still leave an HTTP client span with its URI.
        var url = $"http://127.0.0.1:{FreePort()}/";
        using var client = new HttpClient();

        await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync(url + "traced"));
        // Suppress returns a disposable scope; IsSuppressed is true only inside it, and the check
        // after the block shows that disposing it clears the flag.
        using (SuppressTracing.Suppress())
        {
            Assert.True(SuppressTracing.IsSuppressed);
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync(url + "suppressed"));
        }
        Assert.False(SuppressTracing.IsSuppressed);
        Assert.True(await host.ForceFlush(TimeSpan.FromSeconds(10)));

        // Spans without an HTTP URI give null here, hence the null-conditional call.
        var urls = exported.Select(a => a.GetHttpUriOrDefault()?.ToString()).ToList();
        Assert.Contains(url + "traced", urls);
        Assert.DoesNotContain(url + "suppressed", urls);
        // The suppression scope is recorded as a span of its own, named "Suppress:" plus the
        // calling class and method.
        Assert.Contains(exported, a => a.OperationName == "Suppress:TracingTests.SuppressedHttpCallsAreNotTraced");
    }

    [Fact]
    public async Task MainScopeContinuesTheParentTraceAndHandsItToChildProcesses()
    {
        // A W3C traceparent string; only its trace id and span id are handed over, through the two
        // environment variables that the scope is expected to pick up.
        var parent = ActivityContext.Parse("00-0af7651916cd43dd8448eb211c80319c-b7ad6b7169203331-01", null);
        Environment.SetEnvironmentVariable(E2EConsts.EnvironmentTraceId, parent.TraceId.ToString());
        Environment.SetEnvironmentVariable(E2EConsts.EnvironmentSpanId, parent.SpanId.ToString());
        // The variables are process-wide, so they are cleared in finally to keep later tests from
        // continuing this trace.
        try
        {
            await using var scope = MainE2EScope.Create();

            Assert.NotNull(scope.Activity);
            Assert.Equal(parent.TraceId, scope.Activity.TraceId);
            Assert.Equal(parent.SpanId, scope.Activity.ParentSpanId);
            // AddTraceContext writes the scope's trace id and its own span id into the child's
            // environment; ExtractCommandName takes the file name without extension from the
            // quoted path, "/tools/compiler.dll" giving "compiler".
            var child = new ProcessStartInfo("dotnet", "\"/tools/compiler.dll\" --optionsFile a.json").AddTraceContext();
            Assert.Equal(parent.TraceId.ToString(), child.Environment[E2EConsts.EnvironmentTraceId]);
            Assert.Equal(scope.Activity.SpanId.ToString(), child.Environment[E2EConsts.EnvironmentSpanId]);
            Assert.Equal("compiler", child.ExtractCommandName());
        }
        finally
        {
            Environment.SetEnvironmentVariable(E2EConsts.EnvironmentTraceId, null);
            Environment.SetEnvironmentVariable(E2EConsts.EnvironmentSpanId, null);
        }
    }

    [Fact]
    public async Task SpansAndCustomEventsReachApplicationInsights()
    {
        // Stands in for the Application Insights ingestion endpoint, on this machine.
        var port = FreePort();
        using var ingestion = new HttpListener();
        ingestion.Prefixes.Add($"http://127.0.0.1:{port}/");
        ingestion.Start();
        var received = new List<string>();
        // Each request body is read, gunzipped when Content-Encoding is gzip, and stored under a
        // lock because the test thread reads the same list; the 200 reply tells the exporter the
        // upload succeeded.
        _ = Task.Run(async () =>
        {
            while (ingestion.IsListening)
            {
                var context = await ingestion.GetContextAsync();
                var body = context.Request.Headers["Content-Encoding"] == "gzip"
                    ? new GZipStream(context.Request.InputStream, CompressionMode.Decompress)
                    : context.Request.InputStream;
                var text = await new StreamReader(body).ReadToEndAsync();
                lock (received) received.Add(text);
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        });

        // The connection string sends ingestion to the local listener's prefix.
        var options = new ApplicationInsightsExporterOptions
        {
            ConnectionString = $"InstrumentationKey=11111111-2222-3333-4444-555555555555;IngestionEndpoint=http://127.0.0.1:{port}/",
            DeveloperMode = true,
        };
        await using (var host = ActivityTracer.Start(builder => builder.AddExporter(ApplicationInsightsExporter.Create(options))))
        {
            // The source name comes from ManagedSources; a custom event and a Server span are
            // emitted, and StartActivity returns null when nothing samples the source, hence the
            // null-conditional Dispose.
            var source = new ActivitySource(ManagedSources.GetActivitySourceName("Tests"));
            source.TrackCustomEvent("ProjectPublished", new Dictionary<string, object> { ["packageId"] = "Invoice" });
            source.StartActivity("PackProject", ActivityKind.Server)?.Dispose();
            Assert.True(await host.ForceFlush(TimeSpan.FromSeconds(10)));

            // Polls up to 100 times at 100 ms, about 10 seconds, because the upload can arrive
            // after ForceFlush returns.
            for (var i = 0; i < 100 && !Received("PackProject"); i++) await Task.Delay(100);
        }

        // The custom event arrives as EventData with its name and property value; the Server span
        // arrives as RequestData.
        Assert.Contains(received, r => r.Contains("\"EventData\"") && r.Contains("ProjectPublished") && r.Contains("Invoice"));
        Assert.Contains(received, r => r.Contains("\"RequestData\"") && r.Contains("PackProject"));

        // Takes the same lock as the listener loop.
        bool Received(string name) { lock (received) return received.Any(r => r.Contains(name)); }
    }

    /// <summary>
    /// Binding port 0 lets the system pick a free loopback port; the listener is stopped right
    /// away, so only the number is returned.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Records the level and formatted message of each call; IsEnabled always returns true, so any
    /// filtering seen in the tests comes from LoggerTraceListener and its LoggingConfig.
    /// </summary>
    private sealed class ListLogger : ILogger<LoggerTraceListener>
    {
        public List<(LogLevel Level, string Message)> Entries { get; } = new();
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            Entries.Add((logLevel, formatter(state, exception)));
    }

    [Fact]
    public void TraceOutputReachesTheLoggerUnlessSuppressed()
    {
        var logger = new ListLogger();
        var listener = new LoggerTraceListener(logger, new LoggingConfig { Enabled = true, MinLogLevel = LogLevel.Information });

        // The format arguments are applied and TraceEventType.Error maps to LogLevel.Error; the
        // suppressed event below adds no entry, so exactly one entry is expected.
        listener.TraceEvent(null, "packager", TraceEventType.Error, 0, "restore failed for {0}", "a.json");
        using (SuppressTracing.Suppress())
        {
            listener.TraceEvent(null, "packager", TraceEventType.Error, 0, "feed call failed");
        }

        var entry = Assert.Single(logger.Entries);
        Assert.Equal((LogLevel.Error, "restore failed for a.json"), entry);
    }

    [Fact]
    public void TracesAtTheDefaultMinimumLevelReachTheLogger()
    {
        var logger = new ListLogger();
        // No MinLogLevel is set here; the test shows that the default still admits Information.
        var listener = new LoggerTraceListener(logger, new LoggingConfig { Enabled = true });

        listener.TraceEvent(null, "packager", TraceEventType.Information, 0, "packed {0}", "a.nupkg");

        Assert.Equal((LogLevel.Information, "packed a.nupkg"), Assert.Single(logger.Entries));
    }

    /// <summary>
    /// FormatCode prefixes "PKG", so "1001" becomes "PKG1001"; GetTitle returns a format title only
    /// for that code and null for every other code.
    /// </summary>
    private static readonly ErrorSource Errors = new()
    {
        FormatCode = code => "PKG" + code,
        GetTitle = code => code == "PKG1001" ? "Project file {0} is missing." : null,
    };

    [Fact]
    public void ErrorCodeRoundTripsThroughTheException()
    {
        var cause = new IOException("disk");
        // The arguments fill {0} of the title, giving "Project file a.json is missing." as the
        // message; the cause becomes the inner exception.
        var exception = Errors.New<InvalidOperationException>("1001", new object[] { "a.json" }, ErrorCategory.User, cause);

        Assert.Equal("Project file a.json is missing.", exception.Message);
        Assert.Same(cause, exception.InnerException);
        // ErrorWithoutExceptionInfo leaves Detail null, while Error() fills it with exception text
        // that includes the cause's message "disk".
        var error = exception.ErrorWithoutExceptionInfo();
        Assert.Equal("PKG1001", error.Code);
        Assert.Equal("Project file a.json is missing.", error.Title);
        Assert.Equal(ErrorCategory.User, error.Category);
        Assert.Null(error.Detail);
        Assert.NotNull(error.Timestamp);
        Assert.Contains("disk", exception.Error().Detail);
    }

    [Fact]
    public void ErrorDetailGoesIntoTheMessageAndUnknownCodesGetTheDefaultTitle()
    {
        // Code "2" becomes "PKG2" and has no title, so the default title is used and the detail
        // text is appended to it; Error().Detail starts with that detail and then the exception
        // type.
        var exception = Errors.New<ArgumentException>("2", "feed unreachable", ErrorCategory.Deployment);

        Assert.Equal("No error title was provided. feed unreachable", exception.Message);
        Assert.Equal("PKG2", exception.Error().Code);
        Assert.StartsWith("feed unreachable System.ArgumentException", exception.Error().Detail);
        // An exception not built through an ErrorSource carries no error.
        Assert.Null(new Exception().Error());
    }
}
