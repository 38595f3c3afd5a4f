/*
 * Immutable request naming a package id and folder path plus the UsePackage flag, sent with the
 * caller's process id.
 */
namespace UiPath.Service.Api;

public sealed class GetProcessForCommandLineArgs : ClientProcessMessage
{
    public GetProcessForCommandLineArgs(string packageId, string folderPath, bool usePackage)
    {
        PackageId = packageId;
        FolderPath = folderPath;
        UsePackage = usePackage;
    }

    public string PackageId { get; }
    public string FolderPath { get; }
    public bool UsePackage { get; }
}
