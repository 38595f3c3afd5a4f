using NuGet.Frameworks;
using UiPath.Shared;

namespace UiPath.NuGet
{
    public static class TargetFrameworkExtensions
    {
        /// <summary>
        /// The NuGet framework packages are chosen for: Legacy projects run on .NET Framework,
        /// Windows projects on .NET 6 for Windows, Portable ones on .NET 6.
        /// </summary>
        public static NuGetFramework GetNuGetFramework(this TargetFramework targetFramework) => targetFramework switch
        {
            TargetFramework.Windows => NuGetFramework.Parse("net6.0-windows7.0"),
            TargetFramework.Portable => NuGetFramework.Parse("net6.0"),
            _ => NuGetFramework.Parse("net461"),
        };
    }
}
