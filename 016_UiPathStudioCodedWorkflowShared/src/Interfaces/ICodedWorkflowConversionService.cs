using System.IO.Abstractions;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Service used for converting <see cref="T:UiPath.CodedWorkflows.CodedTestCase"/> to <see cref="T:UiPath.CodedWorkflows.CodedWorkflow"/> and vice versa
/// </summary>
public interface ICodedWorkflowConversionService
{
    /// <summary>
    /// Converts the specified Coded Test Case to a Coded Workflow
    /// </summary>
    /// <param name="codedTestCasePath">File path of the Coded Test Case</param>
    /// <param name="fileSystem">File system implementation</param>
    void ConvertCodedTestCaseToWorkflow(string codedTestCasePath, IFileSystem fileSystem = null);

    /// <summary>
    /// Converts the specified Coded Workflow to a Coded Test Case
    /// </summary>
    /// <param name="codedWorkflowPath">File path of the Coded Workflow</param>
    /// <param name="fileSystem">File system implementation</param>
    void ConvertCodedWorkflowToTestCase(string codedWorkflowPath, IFileSystem fileSystem = null);
}
