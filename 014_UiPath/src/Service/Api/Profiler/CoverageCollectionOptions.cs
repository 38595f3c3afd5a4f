/*
 * Holds whether code coverage is collected and an optional path for it.
 */
namespace UiPath.Service.Api.Profiler;

public record CoverageCollectionOptions
{
    public bool CollectCodeCoverage { get; set; }
    public string? CodeCoveragePath { get; set; }
}
