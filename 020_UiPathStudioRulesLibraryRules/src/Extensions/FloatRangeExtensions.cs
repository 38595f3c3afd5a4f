using NuGet.Versioning;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class FloatRangeExtensions
{
    public static NuGetVersion GetNonPreReleaseLowerBound(this NuGetVersion minVersion)
    {
        if (minVersion.Revision > 0)
        {
            return new NuGetVersion(minVersion.Major, minVersion.Minor, minVersion.Patch, minVersion.Revision - 1);
        }

        if (minVersion.Patch > 0)
        {
            return new NuGetVersion(minVersion.Major, minVersion.Minor, minVersion.Patch - 1,
                int.MaxValue);
        }

        if (minVersion.Minor > 0)
        {
            return new NuGetVersion(minVersion.Major, minVersion.Minor - 1, int.MaxValue,
                int.MaxValue);
        }

        if (minVersion.Major > 0)
        {
            return new NuGetVersion(minVersion.Major - 1, int.MaxValue,
                int.MaxValue, int.MaxValue);
        }

        return new NuGetVersion(0, 0, 0, 0);
    }
}
