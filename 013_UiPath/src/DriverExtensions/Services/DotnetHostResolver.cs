using System;
using System.IO;

namespace UiPath.DriverExtensions.Services
{
    /// <summary>
    /// Resolves the <c>dotnet</c> (muxer) executable to use when spawning a managed process
    /// as <c>dotnet &lt;dll&gt;</c>.
    /// <para>
    /// If our own host process is already <c>dotnet</c>, it is reused as-is.
    /// <br/>
    /// Probe order (after that fast path):
    /// <list type="number">
    ///   <item><c>{runtimeDirectory}/../../../dotnet</c> - muxer above its own shared-fx dir.</item>
    ///   <item><c>$DOTNET_ROOT/dotnet</c>.</item>
    ///   <item>Stock install: <c>/usr/local/share/dotnet/dotnet</c>.</item>
    ///   <item>Search <c>$PATH</c> for <c>dotnet</c>.</item>
    ///   <item>Fall back to the bare name <c>dotnet</c>.</item>
    /// </list>
    /// Side-effect free apart from the injected file-existence predicate.
    /// </para>
    /// </summary>
    internal static class DotnetHostResolver
    {
        internal const string DotnetExecutable = "dotnet";
        private static readonly char[] _directorySeparators = new[] { '/', '\\' };
        private const string DefaultInstallPath = "/usr/local/share/dotnet/dotnet";

        /// <summary>
        /// Resolve the <c>dotnet</c> executable to invoke.
        /// </summary>
        /// <param name="processPath">The path of our own host process, if known; may be null.
        /// When it is a <c>dotnet</c> host it is reused as-is.</param>
        /// <param name="runtimeDirectory">Directory containing the running runtime.</param>
        /// <param name="dotnetRoot">Value of the <c>DOTNET_ROOT</c> environment variable, if set.</param>
        /// <param name="pathVariable">Value of the <c>PATH</c> environment variable, if set.</param>
        /// <param name="fileExists">Predicate reporting whether an absolute path exists.</param>
        public static string Resolve(
            string processPath,
            string runtimeDirectory,
            string dotnetRoot,
            string pathVariable,
            Func<string, bool> fileExists)
        {
            // 0) Fast path: if our own host is already dotnet/dotnet.exe, reuse it.
            if (processPath != null
                && Path.GetFileNameWithoutExtension(processPath) == DotnetExecutable)
            {
                // This is returned even if the host path does not exist, since only its file name
                // is checked.
                return processPath;
            }

            // 1) The muxer sits at {dotnetRoot}/dotnet, while the runtime lives in
            //    {dotnetRoot}/shared/Microsoft.NETCore.App/<ver>; so the muxer is
            //    runtimeDirectory/../../../dotnet.
            var muxerAboveRuntime = GetMuxerAboveRuntimeDirectory(runtimeDirectory);
            // The muxer path is used only if the file exists; otherwise the search continues with
            // the next location.
            if (muxerAboveRuntime != null && fileExists(muxerAboveRuntime))
            {
                return muxerAboveRuntime;
            }

            // 2) DOTNET_ROOT/dotnet
            if (!string.IsNullOrEmpty(dotnetRoot))
            {
                var viaDotnetRoot = Path.Combine(dotnetRoot, DotnetExecutable);
                // DOTNET_ROOT is used only when the muxer file exists under it.
                if (fileExists(viaDotnetRoot))
                {
                    return viaDotnetRoot;
                }
            }

            // 3) Stock install location (macOS/Linux).
            if (fileExists(DefaultInstallPath))
            {
                return DefaultInstallPath;
            }

            // 4) Walk PATH looking for dotnet.
            foreach (var dir in (pathVariable ?? "").Split(Path.PathSeparator))
            {
                // Empty entries, from leading, trailing or doubled separators, are skipped so that
                // a bare relative "dotnet" is not probed.
                if (dir.Length == 0)
                {
                    continue;
                }
                var onPath = Path.Combine(dir, DotnetExecutable);
                if (fileExists(onPath))
                {
                    return onPath;
                }
            }

            // 5) Fall back to the bare name.
            return DotnetExecutable;
        }

        /// <summary>
        /// Example: /opt/dn/shared/Microsoft.NETCore.App/8.0.1 gives /opt/dn/dotnet. Null is
        /// returned unless the grandparent directory is named "shared".
        /// </summary>
        private static string GetMuxerAboveRuntimeDirectory(string runtimeDirectory)
        {
            if (string.IsNullOrEmpty(runtimeDirectory))
            {
                return null;
            }

            var rtParent = ParentDirectory(runtimeDirectory);       // {root}/shared/Microsoft.NETCore.App
            var sharedParent = rtParent == null ? null : ParentDirectory(rtParent); // {root}/shared
            var root = sharedParent == null ? null : ParentDirectory(sharedParent); // {root}

            if (root == null || LastSegment(sharedParent) != "shared")
            {
                return null;
            }
            // A forward slash is used because this layout check is aimed at Unix-style paths.
            return root + "/" + DotnetExecutable;
        }

        private static string ParentDirectory(string path)
        {
            var trimmed = path.TrimEnd(_directorySeparators);
            var idx = trimmed.LastIndexOfAny(_directorySeparators);
            // A separator at index 0, as in "/usr", gives null, so the root directory is never
            // treated as a parent.
            return idx > 0 ? trimmed.Substring(0, idx) : null;
        }

        private static string LastSegment(string path)
        {
            var trimmed = path.TrimEnd(_directorySeparators);
            var idx = trimmed.LastIndexOfAny(_directorySeparators);
            // A path with no separator makes idx -1, so the whole trimmed string is returned.
            return trimmed.Substring(idx + 1);
        }
    }
}
