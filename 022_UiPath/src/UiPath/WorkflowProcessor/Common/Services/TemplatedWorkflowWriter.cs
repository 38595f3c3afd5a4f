using System.Activities;
using System.Collections.Generic;
using System.Reflection;
using System.Xaml;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.WorkflowProcessor.Common.Services;

/// <summary>
/// Saves the builder through <see cref="TemplatedWorkflowXamlXmlWriter"/>, with the workflow's
/// referenced assemblies as the schema context.
/// </summary>
public sealed class TemplatedWorkflowWriter : ITemplatedWorkflowWriter
{
    public void WriteToFile(string outputPath, ActivityBuilder activityBuilder, HashSet<Assembly> referencedAssemblies)
    {
        using var textWriter = File.CreateText(outputPath);
        using var xamlWriter = new TemplatedWorkflowXamlXmlWriter(textWriter, new XamlSchemaContext(referencedAssemblies));
        XamlServices.Save(xamlWriter, activityBuilder);
    }
}
