/*
 * Holds the shared file name of the test-cases metadata JSON.
 */
namespace UiPath.Studio.ProjectPackager.Constants;

internal static class ProjectPackagerConstants
{
    public const string TestCasesMetadataFileName = "testCases.json";
}
