/*
 * Workflow kinds in test-case metadata; Unset is the zero default, followed by EntryPoint, Public
 * and Private as 1 to 3.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal enum WorkflowType
{
    Unset = 0,
    EntryPoint,
    Public,
    Private
}
