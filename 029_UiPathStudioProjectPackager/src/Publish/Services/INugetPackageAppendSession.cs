/*
 * Disposable session whose Execute runs the append and returns its result.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Services;

public interface INugetPackageAppendSession : IDisposable
{
    Task<NugetPackageAppendResult> Execute();
}
