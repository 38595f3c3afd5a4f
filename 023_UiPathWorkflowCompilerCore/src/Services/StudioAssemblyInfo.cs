using System.Diagnostics;
using System.Reflection;

namespace UiPath.WorkflowCompiler.Core.Services;

internal sealed class StudioAssemblyInfo : IStudioAssemblyInfo
{
    private readonly Lazy<Version> _version;

    public StudioAssemblyInfo()
    {
        _version = new Lazy<Version>(GetExecutingAssemblyVersion);
    }

    public Version Version => _version.Value;
    private Version GetExecutingAssemblyVersion()
    {
        var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        return new(versionInfo.FileVersion);
    }
}
