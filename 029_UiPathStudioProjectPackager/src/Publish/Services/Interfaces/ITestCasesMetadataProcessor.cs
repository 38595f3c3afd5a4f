/*
 * Internal contract that returns processed test-case data as a TestCasesModelBase, with optional
 * cancellation.
 */
using UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;

internal interface ITestCasesMetadataProcessor
{
    Task<TestCasesModelBase> GetProcessedDataAsync(CancellationToken token = default);
}
