/*
 * Reads a project asynchronously from a path, optionally with known packages, and returns it along
 * with whether and why it was migrated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Project
{
    public interface IReadWorkflowProject
    {
        Task<IReadWorkflowProjectResult> Read(string path, Dictionary<string, string> availablePackages = null);
    }

    public interface IReadWorkflowProjectResult
    {
        bool IsMigrated { get; set; }
        IWorkflowProject Project { get; }
        ICollection<string> MigrationReasons { get; }
    }
}
