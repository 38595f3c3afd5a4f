/*
 * Flags for choosing which assembly sources GetAssemblies returns; each member is a distinct bit,
 * so sources combine with bitwise OR.
 */
using System;

namespace UiPath.Studio.Contracts.Project
{
    [Flags]
    public enum AssemblySource
    {
        /// <summary>
        /// No member is zero, so a default value has no flag set.
        /// </summary>
        Nuget = 0x1,
        LocalFixed = 0x2,
        LocalCollectible = 0x4,
        All = 0x8,
        AllFixed = 0x10,
        FromPackages = 0x20,
        ReferencesAssemblies = 0x40,
        GeneratedAssemblies = 0x80,
        AllWithoutDlls = 0x100,
        Dependencies = 0x200,
        LocalProjectDependencies = 0x400,
        Local = 0x800,
        DesignTime = 0x1000
    }
}
