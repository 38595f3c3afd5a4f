/*
 * Holds the relative paths of the entry point and of its wrapped entry point.
 */
namespace UiPath.Service.Api.Profiler;

public record ProfilingExecutionDetails
{
    public string EntryPointRelativePath { get; set; }
    public string WrappedEntryPointRelativePath { get; set; }
}
