/*
 * Builds a package's display key by joining its name and version with the shared separator
 * constant.
 */
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Analyzer.Models.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class PackageExtension
{
    public static string GetFullPackageName(this IPackageReference package)
        => package.Name + RulePackagesConstants.PackageVersionSeparator + package.Version;
}
