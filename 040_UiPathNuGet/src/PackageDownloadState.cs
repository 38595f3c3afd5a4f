namespace UiPath.NuGet;

/// <summary>Where the download of a process package stands (PackageDownloadEventArgs).</summary>
public enum PackageDownloadState
{
}
