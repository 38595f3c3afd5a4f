/*
 * Provides an IWorkflowCleanupFactory for the packager's services; it never returns a cleanup
 * object for a workflow path.
 */
using System;
using UiPath.Studio.ProjectCleanup;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
	internal sealed class NoOpWorkflowCleanupFactory : IWorkflowCleanupFactory
	{
		public IWorkflowCleanup CreateWorkflowCleanup(string workflowFilePath)
		{
			throw new NotImplementedException();
		}
	}
}
