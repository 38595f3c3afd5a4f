namespace UiPath.Studio.CodedWorkflow.Shared.Enums;

/// <summary>
/// Specifies the type of code that can be generated
/// </summary>
public enum CodeGenerationType
{
    /// <summary>
    /// A file that contains code generated from the registered coded workflow services
    /// </summary>
    CodedWorkflowsServicesFile,
    /// <summary>
    /// A file that contains code generated from the object repository entries
    /// </summary>
    ObjectRepositoryGeneratorType,
    /// <summary>
    /// A file that contains code generated from external libraries with the use of an <see cref="T:UiPath.CodedWorkflows.ICodedWorkflowsEntryPointEnricher"/> implementation.
    /// </summary>
    EntryPointEnricherFile,
    /// <summary>
    /// A file that contains code generated to execute files from Process IX within UiPath Studio
    /// </summary>
    ExtensionRunWorkflowFile,
    /// <summary>
    /// A file that contains code generated from external libraries with the use of an <see cref="T:UiPath.CodedWorkflows.CodedWorkflowAttribute"/> attribute.
    /// </summary>
    EntryPointEnricherFileV2,

    ConnectionsManagerFile,
    ConnectionsFactoryFile
}
