using System;
using System.Collections.Generic;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Utilities
{
    /// <summary>
    /// Compares paths as the file system does: case and the kind of separator do not matter.
    /// </summary>
    public sealed class PathComparer : IEqualityComparer<string>
    {
        public static readonly PathComparer OrdinalIgnoreCase = new PathComparer();

        public bool Equals(string x, string y) => x.IsPathEqual(y);

        public int GetHashCode(string obj) => obj == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.NormalizePath());
    }
}
