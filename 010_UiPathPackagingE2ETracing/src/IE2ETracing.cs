using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Packaging.E2ETracing;

public interface IE2ETracing
{
    void TraceActivity(string activityName, Action<Activity?> action);
    T TraceActivity<T>(string activityName, Func<Activity?, T> action);
    Task TraceActivity(string activityName, Func<Activity?, Task> action);
    Task<T> TraceActivity<T>(string activityName, Func<Activity?, Task<T>> action);

    /// <summary>
    /// Explicitly dispose this, for example with a using statement
    /// </summary>
    IE2EScope TraceActivity(string activityName);
}
