/*
 * Event data naming the WorkflowProject an event concerns; set once in the constructor.
 */
using System;

namespace UiPath.Project.SourceControl
{
    public class ProjectEventArgs : EventArgs
    {
        public WorkflowProject Project { get; private set; }

        public ProjectEventArgs(WorkflowProject project)
        {
            Project = project;
        }
    }
}
