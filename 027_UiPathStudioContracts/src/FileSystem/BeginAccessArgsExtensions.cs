/*
 * Reports whether a path is excluded. It matches when any excluded child equals the path or is a
 * base of it, and returns false when the set is null.
 */
using System.Linq;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Contracts.FileSystem
{
    public static class BeginAccessArgsExtensions
    {
        public static bool IsExcluded(this IBeginAccessArgs args, string path)
        {
            if (args.ExcludedChildren == null)
                return false;

            return args.ExcludedChildren.Any(child => PathExtensions.IsPathBaseOf(child, path) || PathExtensions.IsPathEqual(child, path));
        }
    }
}
