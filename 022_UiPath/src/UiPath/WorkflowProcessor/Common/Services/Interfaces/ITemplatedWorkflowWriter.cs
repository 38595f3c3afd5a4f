using System.Activities;
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.WorkflowProcessor.Common.Services.Interfaces;

/// <summary>
/// Writes a workflow generated from an execution template to its output file.
/// </summary>
public interface ITemplatedWorkflowWriter
{
    void WriteToFile(string outputPath, ActivityBuilder activityBuilder, HashSet<Assembly> referencedAssemblies);
}
