/*
 * Settable holder for a template package's display, assembly and type names.
 */
namespace UiPath.Studio.Workflow.Shared.ExecutionTemplates;

public sealed class ExecutionTemplatePackageMetadata
{
    public string DisplayName { get; set; }
    public string AssemblyName { get; set; }
    public string TypeName { get; set; }
}
