/*
 * Contract for asynchronously computing statistics for a given project.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Analytics;

public interface IProjectStatsProvider
{
    Task<ProjectStats> GetStats(IProject project);
}
