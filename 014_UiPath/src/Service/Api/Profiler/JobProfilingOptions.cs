/*
 * Groups coverage, profiling collection, output and execution settings for a job. The JSON
 * constructor merges a separate coverage flag into the coverage options. The parameterless
 * constructor leaves every option null, for callers that set properties themselves.
 */
using Newtonsoft.Json;
using UiPath.Project.ProjectData;

namespace UiPath.Service.Api.Profiler;

public record JobProfilingOptions
{
    [JsonConstructor]
    public JobProfilingOptions(bool? collectCodeCoverage,
        CoverageCollectionOptions? activityCollectionOptions,
        ProfilingCollectionOptions? profilingCollectionOptions,
        ProfilingOutputOptions? profilingOutputOptions,
        ProfilingExecutionDetails? profilingExecutionData)
    {
        CoverageCollectionOptions = activityCollectionOptions;
        // A coverage flag overrides the options. For example, (true, null, ...) creates new
        // options with CollectCodeCoverage true and a null path. When options are passed in, the
        // flag is written onto that same instance.
        if (collectCodeCoverage.HasValue)
        {
            CoverageCollectionOptions ??= new();
            CoverageCollectionOptions.CollectCodeCoverage = collectCodeCoverage.Value;
        }

        ProfilingCollectionOptions = profilingCollectionOptions;
        ProfilingOutputOptions = profilingOutputOptions;
        ProfilingExecutionDetails = profilingExecutionData;
    }

    public JobProfilingOptions()
    {
    }
    
    public CoverageCollectionOptions? CoverageCollectionOptions { get; set; }
    public ProfilingCollectionOptions? ProfilingCollectionOptions { get; set; }
    public ProfilingOutputOptions? ProfilingOutputOptions { get; set; }
    public ProfilingExecutionDetails? ProfilingExecutionDetails { get; set; }
}
