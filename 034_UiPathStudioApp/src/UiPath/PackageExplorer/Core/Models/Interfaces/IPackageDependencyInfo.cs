/*
 * A dependency's package id with minimum and maximum version strings.
 */
namespace UiPath.PackageExplorer.Core.Models.Interfaces
{
    public interface IPackageDependencyInfo
    {
        string Id { get; }

        string MinVersion { get; }

        string MaxVersion { get; }
    }
}
