/*
 * Keeps previously used package names separately for each publish output type, with add, read and
 * clear operations.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.App.Publish.Services;

public interface IPackagePropertiesHistoryService
{
    IReadOnlyCollection<string> GetPackageNames(PublishOutputType publishOutputType);

    void AddPackageName(string name, PublishOutputType publishOutputType);

    void ClearPackageNames(PublishOutputType publishOutputType);
}
