#nullable enable

namespace UiPath.Studio.ProjectPackager.Publish.Services;

internal sealed class StudioAssemblyInfo : IStudioAssemblyInfo
{
    private readonly Lazy<Version> _version = new(GetExecutingAssemblyVersion);

    public Version Version => _version.Value;

    private static Version GetExecutingAssemblyVersion()
    {
        var executingAssembly = Assembly.GetExecutingAssembly().Location;
        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(executingAssembly);
        return new Version(fileVersionInfo.FileVersion!);
    }
}
#nullable disable
