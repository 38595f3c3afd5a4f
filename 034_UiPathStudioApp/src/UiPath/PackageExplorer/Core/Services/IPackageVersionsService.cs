/*
 * Searches for the versions of one package described by search info and returns them as a list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.PackageExplorer.Core.Models.Interfaces;

namespace UiPath.PackageExplorer.Core.Services
{
    public interface IPackageVersionsService
    {
        Task<List<IPackageInfo>> SearchVersionsAsync(ISearchVersionsInfo searchInfo, CancellationToken cancellationToken = default(CancellationToken));
    }
}
