/*
 * Argument directions for test-case metadata; Unset is the zero default, and In, Out and InOut are
 * 1 to 3.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

public enum ArgDirection
{
    Unset = 0,
    In = 1,
    Out = 2,
    InOut = 3
}
