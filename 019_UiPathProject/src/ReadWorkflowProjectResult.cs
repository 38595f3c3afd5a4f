/*
 * Wraps a loaded project with a flag that tells whether it was migrated when read.
 * MigrationReasons starts as an empty list for callers to fill, and IsMigrated can still be
 * changed.
 */
using System.Collections.Generic;

namespace UiPath.Project
{
    public sealed class ReadWorkflowProjectResult : IReadWorkflowProjectResult
    {
        public ReadWorkflowProjectResult(IWorkflowProject project, bool isMigrated = false)
        {
            Project = project;
            IsMigrated = isMigrated;
            MigrationReasons = new List<string>();
        }

        public bool IsMigrated { get; set; }

        public IWorkflowProject Project { get; }

        public ICollection<string> MigrationReasons { get; }
    }
}
