/*
 * Lists the available source control providers and the current project's provider, each with an
 * id, display name, icon key and repository path, plus async queries for connection details, a
 * remote file URL, commit and branch, and an export.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ISourceControlInfoService
    {
        IEnumerable<ISourceControlProviderInfo> EnumerateAvailableProvidersInfo();

        ISourceControlProviderInfo GetCurrentProjectSourceControlInfo();
    }

    public interface ISourceControlProviderInfo
    {
        string Id { get; }

        string DisplayName { get; }

        Task<string> GetConnectionDetails();

        string IconKey { get; }

        string RepositoryPath { get; }

        Task<string> GetRemoteUrlForFile(string absolutePath);

        Task<string> GetCurrentCommit();

        Task<string> GetCurrentBranch();

        Task<bool> ExportLatest(string localPath, string exportPath);
    }
}
