/*
 * Holds at most one pending design session and hands it out once. Pop returns the session only
 * when its project id matches the given project.
 */
using System;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.Workflow.Shared.Project.Models;

namespace UiPath.Studio.Workflow.Shared.Project.Services
{
    public class ProjectDesignSessionStorage: IProjectDesignSessionStorage
    {
        ProjectDesignSession _session;
        
        public void Set(ProjectDesignSession session) => _session = session;

        public ProjectDesignSession Pop(IWorkflowProject project)
        {
            try
            {
                var session = _session;
                if (session == null)
                    return null;

                if (project.ProjectId == session.ProjectId)
                    return session;

                return null;
            }
            catch (Exception ex)
            {
                ex.Trace();
                return null;
            }
            finally
            {
                // Runs on a match, a mismatch and an exception, so a session not taken is dropped
                // and never reaches a later project.
                _session = null;
            }
        }
    }
}
