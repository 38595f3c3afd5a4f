using System.Runtime.CompilerServices;

namespace UiPath.Packaging.E2ETracing;

public static class SuppressTracing
{
    private static readonly AsyncLocal<bool> _suppressed = new();

    public static bool IsSuppressed => _suppressed.Value;

    /// <summary>
    /// May only be used for non-router calls, for example obtaining feeds
    /// The telemetry for this call must be disabled, probably because it is used by the telemetry code and would cause recursion
    ///
    /// It's also used for some calls that have no interest in Application Insights (LifeRay...)
    /// </summary>
    public static IDisposable Suppress(
        [CallerMemberName] string? callerMember = default,
        [CallerFilePath] string? callerFilePath = default)
    {
        return new SuppressionScope(callerMember, callerFilePath);
    }

    private class SuppressionScope : IDisposable
    {
        private readonly bool _previous;
        private readonly IE2EScope? _activity;

        public SuppressionScope(string? callerMember, string? callerFilePath)
        {
#pragma warning disable E2E0009
            // actually uses E2E, but can't name the variables to avoid recursion
            _activity = E2ETracing.Tracer.TraceActivity("Suppress:" + IE2ETracingExtensions.ImplicitActivityName(callerMember, callerFilePath));
#pragma warning restore E2E0009
            _previous = _suppressed.Value;
            _suppressed.Value = true;
        }

        public void Dispose()
        {
            _suppressed.Value = _previous;
            _activity?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
