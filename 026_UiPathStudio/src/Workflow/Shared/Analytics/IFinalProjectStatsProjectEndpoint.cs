/*
 * Contract for asynchronously fetching a project's final statistics.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Workflow.Shared.Analytics;

public interface IFinalProjectStatsProjectEndpoint
{
    public Task<ProjectStats> GetProjectStats();
}
