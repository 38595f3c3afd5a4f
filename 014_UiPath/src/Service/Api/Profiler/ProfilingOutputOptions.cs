/*
 * Holds the final and temporary output paths that profiling uses.
 */
namespace UiPath.Service.Api.Profiler;

public record ProfilingOutputOptions
{
    public string ProfilingOutputPath { get; set; }
    public string ProfilingTemporaryOutputPath { get; set; }
}
