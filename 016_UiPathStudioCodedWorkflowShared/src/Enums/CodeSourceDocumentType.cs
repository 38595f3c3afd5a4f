namespace UiPath.Studio.CodedWorkflow.Shared.Enums;

/// <summary>
/// Defines the type of document being analyzed
/// </summary>
public enum CodeSourceDocumentType
{
    /// <summary>
    /// Specifies that the document should contain a <see cref="T:UiPath.CodedWorkflows.CodedWorkflow"/>
    /// </summary>
    CodedWorkflow,
    /// <summary>
    /// Specifies that the document should contain a <see cref="T:UiPath.CodedWorkflows.CodedTestCase"/>
    /// </summary>
    CodedTestCase,
    /// <summary>
    /// Specifies that the document should contain a type (validated in accordance to the validator type)
    /// </summary>
    SourceFile
}
