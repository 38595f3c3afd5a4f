using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Packaging;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;
using UiPath.Shared;

namespace UiPath.NuGet
{
    public static class Utils
    {
        private const string CodeSigningOid = "1.3.6.1.5.5.7.3.3";

        /// <summary>
        /// Whether the version lies in the NuGet version range, for example "1.2.0" in "[1.0, 2.0)".
        /// A version or range that does not parse is never in range.
        /// </summary>
        public static bool IsVersionInRange(string version, string versionRange)
        {
            return NuGetVersion.TryParse(version, out var nugetVersion)
                && VersionRange.TryParse(versionRange, out var range)
                && range.Satisfies(nugetVersion);
        }

        /// <summary>
        /// The file names of the assemblies the platform itself provides for the framework: the
        /// runtime's shared framework, with the Windows desktop one beside it for Windows projects.
        /// </summary>
        public static IEnumerable<string> GetPlatformFiles(TargetFramework targetFramework)
        {
            var runtimeDirectory = RuntimeEnvironment.GetRuntimeDirectory();
            var directories = new List<string> { runtimeDirectory };
            if (targetFramework == TargetFramework.Windows)
            {
                var sharedRoot = Path.GetDirectoryName(Path.GetDirectoryName(runtimeDirectory.TrimEnd(Path.DirectorySeparatorChar)));
                var desktop = Path.Combine(sharedRoot, "Microsoft.WindowsDesktop.App", new DirectoryInfo(runtimeDirectory.TrimEnd(Path.DirectorySeparatorChar)).Name);
                directories.Add(desktop);
            }
            return directories.Where(Directory.Exists)
                .SelectMany(d => Directory.EnumerateFiles(d, "*.dll"))
                .Select(Path.GetFileName)
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The id and version written in the package file's manifest.
        /// </summary>
        public static Package GetPackageInfo(string packagePath)
        {
            using var reader = new PackageArchiveReader(packagePath);
            var identity = reader.GetIdentity();
            return new Package(identity.Id, identity.Version.ToNormalizedString());
        }

        /// <summary>
        /// Pushes the package files to a feed: a folder or an http feed with its API key. The timeout
        /// is in seconds.
        /// </summary>
        public static async Task PublishPackage(IEnumerable<string> packagePaths, string feedUrl, string apiKey, int timeout)
        {
            var repository = Repository.Factory.GetCoreV3(new PackageSource(feedUrl));
            var resource = await repository.GetResourceAsync<PackageUpdateResource>();
            await resource.Push(packagePaths.ToList(), symbolSource: null, timeoutInSecond: timeout, disableBuffering: false,
                getApiKey: _ => apiKey, getSymbolApiKey: null, noServiceEndpoint: false, skipDuplicate: false,
                symbolPackageUpdateResource: null, log: NullLogger.Instance);
        }

        /// <summary>
        /// A package can be signed only with a certificate that holds its private key, is within its
        /// validity period and, where it names its uses, allows code signing.
        /// </summary>
        public static void ThrowIfCertificateIsInvalid(X509Certificate2 certificate)
        {
            if (!certificate.HasPrivateKey)
                throw new CryptographicException($"The certificate {certificate.Subject} has no private key.");
            var now = DateTime.Now;
            if (now < certificate.NotBefore || now > certificate.NotAfter)
                throw new CryptographicException($"The certificate {certificate.Subject} is valid only from {certificate.NotBefore} to {certificate.NotAfter}.");
            var usages = certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().SelectMany(e => e.EnhancedKeyUsages.Cast<Oid>()).ToList();
            if (usages.Count > 0 && usages.All(u => u.Value != CodeSigningOid))
                throw new CryptographicException($"The certificate {certificate.Subject} is not meant for code signing.");
        }
    }
}
