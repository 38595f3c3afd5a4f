/*
 * Builds the paths and names used for custom type assemblies: versioned files go in the project's
 * .project folder, and generated assemblies go under .local/.customtypes. Signatures are SHA-256
 * hashes in Base64 with every non-alphanumeric character removed, so they can be used in folder
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.IO.Abstractions;

namespace UiPath.Studio.Workflow.Shared.JitCustomTypes.Utils
{
    public static class JitAssemblyUtils
    {
        private static readonly string EntitiesBundlePrefix = "EntitiesBundle";
        private static readonly string CustomTypesDirectoryName = ".customtypes";

        public static string GetJitAssembliesProjectDirectory(string projectDirectory) =>
            Path.Combine(projectDirectory, ".project");


        public static string GetJitAssembliesLocalDirectory(string projectDirectory) =>
            Path.Combine(projectDirectory, ".local", CustomTypesDirectoryName);

        public static string GetJitResourcePath(string projectDirectory, string resourceName) =>
            Path.Combine(GetJitAssembliesLocalDirectory(projectDirectory), resourceName);


        public static string GetJitResourceVersionedPath(string projectDirectory, string resourceName) =>
                    Path.Combine(GetJitAssembliesProjectDirectory(projectDirectory), resourceName);

        public static string GetDirectoryName(string bundleHash) => $"{EntitiesBundlePrefix}_{bundleHash}";

        /// <summary>
        /// Orders names with the default comparer and joins them with ";", so ["B","A"] becomes
        /// "A;B". An empty sequence, or a single empty name, joins to "" and throws
        /// ArgumentNullException.
        /// </summary>
        public static string GetSignature(IEnumerable<string> assemblyNames)
        {
            var processed = string.Join(";", assemblyNames.OrderBy(x => x));
            if (processed.Length == 0)
            {
                throw new ArgumentNullException(nameof(assemblyNames), "Cannot have null assemblyNames");
            }
            return GetSignature(processed);
        }

        public static string GetSignature(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            return BytesToBase64(SHA256.Create().ComputeHash(bytes));
        }

        public static string StringToBase64(string s)
        {
            return BytesToBase64(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// Strips '+', '/' and '=' from the Base64 text, so "ab+/c=" becomes "abc". The result is
        /// shorter and can no longer be decoded.
        /// </summary>
        private static string BytesToBase64(byte[] bytes)
        {
            return new string(Convert.ToBase64String(bytes).Where(char.IsLetterOrDigit).ToArray());
        }
    }
}
