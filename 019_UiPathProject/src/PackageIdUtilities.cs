using System.Linq;

namespace UiPath.Project
{
    /// <summary>
    /// Package ids may hold letters, digits, '.', '-' and '_' only.
    /// </summary>
    public static class PackageIdUtilities
    {
        public static string ReplaceDisallowedCharacters(string packageName)
            => packageName == null
                ? null
                : new string(packageName.Select(c => char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_' ? c : '_').ToArray());
    }
}
