/*
 * Classifies a source file as a coded test case, a workflow or another document type, from either
 * its path or raw code.
 */
using UiPath.Studio.CodedWorkflow.Shared.Enums;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowDocumentScanner
{
    bool IsCodedTestCase(string filePath);
    bool IsCodedWorkflow(string filePath);
    CodeSourceDocumentType GetDocumentType(string filePath);
    CodeSourceDocumentType GetDocumentTypeFromCode(string code);
}
