/*
 * Project kinds in test-case metadata; Unset is the zero default, followed by Process as 1 and
 * Library as 2.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal enum ProjectType
{
    Unset = 0,
    Process,
    Library
}
