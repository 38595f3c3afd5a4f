using System;

namespace UiPath.Studio.Contracts
{
    public interface IApplicationVersionInfo
    {
        Version CurrentVersion { get; }
        string Copyright { get; }
        string CurrentVersionWithPreReleaseTags { get; }
        bool IsPreRelease { get; }
        DateTime BuildDate { get; }
        bool IsInternalBuild { get; }
    }
}
