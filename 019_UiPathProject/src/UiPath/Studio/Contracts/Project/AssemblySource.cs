using System;

namespace UiPath.Studio.Contracts.Project
{
    [Flags]
    public enum AssemblySource
    {
        Nuget = 0x1,
        LocalFixed = 0x2,
        LocalCollectible = 0x4,
        All = 0x8,
        AllFixed = 0x10
    }
}
