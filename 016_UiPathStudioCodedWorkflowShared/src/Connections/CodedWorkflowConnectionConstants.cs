namespace UiPath.Studio.CodedWorkflow.Shared.Connections;

/// <summary>
/// Defines string constants used by Coded Workflow connections
/// </summary>
public static class CodedWorkflowConnectionConstants
{
    /// <summary>
    /// The suffix for every factory.
    /// </summary>
    public const string ConnectionFactoryExtension = "Factory";
    /// <summary>
    /// The container type name. Used to define a constructor for ConnectionsManagerClass.
    /// </summary>
    public const string CodedWorkflowsServiceContainerTypeName = "ICodedWorkflowsServiceContainer";
}
