/*
 * Turns arbitrary file names and relative paths into C# identifiers, class names and namespaces.
 * GenerateValidIdentifier is the core: every other public method runs each name or path segment
 * through it. Each call passes a callback that runs when no valid identifier could be produced.
 * The overloads without a callback use ThrowParsingException, which throws
 * GenerateIdentifierException. One shared static CSharpCodeProvider performs the final cleanup and
 * validity check.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.CSharp;
using UiPath.Shared.Extensions;
using UiPath.Studio.Workflow.Shared.Exceptions;
using UiPath.Studio.Workflow.Shared.LocalizationResources;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class GenerateClassUtils
    {
        private static readonly CSharpCodeProvider _codeProvider = new CSharpCodeProvider();
        private const int GenerateMaxRetries = 10;

        /// <summary>
        /// The name must be non-null and non-empty: Regex.Replace rejects null, and indexing [0] on
        /// an empty string throws.
        /// </summary>
        public static string GenerateValidIdentifier(string name, Action<string> executeIfInvalid)
        {
            // Every character outside \w becomes an underscore, so "my-file.v2" becomes
            // "my_file_v2".
            var validIdentifier = Regex.Replace(name, @"[^\w_]", "_");

            // Make sure we start with char or underscore
            if (!XmlConvert.IsStartNCNameChar(validIdentifier[0]))
            {
                // A leading digit is not a valid start character, so "3d" becomes "_3d".
                validIdentifier = "_" + validIdentifier;
            }

            // Make sure the rest of it is valid or underscore
            for (var i = 1; i < validIdentifier.Length; i++)
            {
                if (!XmlConvert.IsNCNameChar(validIdentifier[i]))
                {
                    // String.Replace swaps every occurrence of this character in the whole string,
                    // not just position i. The length never changes, so the loop index stays
                    // valid.
                    validIdentifier = validIdentifier.Replace(validIdentifier[i], '_');
                }
            }

            // Remove any unwanted characters using .NET classes (e.g. Klingon Text)
            validIdentifier = _codeProvider.CreateValidIdentifier(validIdentifier);

            bool isValidIdentifier;
            var retries = 0;
            // Each pass prefixes one more underscore and checks again, for up to 10 prefixes. The
            // assignment inside the condition means that after the loop, isValidIdentifier holds
            // the result for the final string, including the one with the tenth prefix.
            while (!(isValidIdentifier = _codeProvider.IsValidIdentifier(validIdentifier)) && retries < GenerateMaxRetries)
            {
                validIdentifier = "_" + validIdentifier;
                retries++;
            }

            if (!isValidIdentifier)
            {
                // The callback receives the original name, not the altered one. If the callback
                // returns instead of throwing, the invalid identifier is still returned below.
                executeIfInvalid(name);
            }

            return validIdentifier;
        }

        public static string ComputeClassName(string fileName, Action<string> executeIfInvalid)
        {
            // Only the last extension and any directories are dropped: "Flows/a.b.xaml" gives
            // "a.b", which becomes "a_b".
            var generated = Path.GetFileNameWithoutExtension(fileName);
            return GenerateValidIdentifier(generated, executeIfInvalid);
        }

        public static string ComputeClassName(string fileName)
        {
            var generated = Path.GetFileNameWithoutExtension(fileName);
            return GenerateValidIdentifier(generated, ThrowParsingException);
        }

        /// <summary>
        /// The root is always escaped, and any failure throws GenerateIdentifierException.
        /// </summary>
        public static string ComputeNamespace(string relativePath, string rootCategory, string separator = ".")
        {
            return ComputeQualifiedName(relativePath, rootCategory, ThrowParsingException, true, separator);
        }

        /// <summary>
        /// Example with backslash as the separator: "Flows\Sub Dir\Main.xaml" with root "My
        /// Project" gives "My_Project.Flows.Sub_Dir". A path with no directory part returns just
        /// the root.
        /// </summary>
        public static string ComputeQualifiedName(string relativePath, string rootNameSpace, Action<string> executeIfInvalid, bool escapeRootNamespace = true, string separator = ".")
        {
            relativePath = relativePath.EnforcePrimaryDirectorySeparator();
            var qualifiedName = relativePath;
            var result = new StringBuilder(escapeRootNamespace ? GenerateValidIdentifier(rootNameSpace, executeIfInvalid) : rootNameSpace);

            // Remove the class name as we do not care about it in case of a namepace
            var fileName = Regex.Escape(Path.GetFileName(relativePath));
            // The split below uses Path.DirectorySeparatorChar, so the path must be in that
            // separator by this point.
            var path = Regex.Escape(Path.DirectorySeparatorChar.ToString());
            // The file name is regex-escaped because names contain dots and other metacharacters.
            // The pattern removes the trailing file name together with any separators right before
            // it.
            qualifiedName = Regex.Replace(qualifiedName, path + @"*" + fileName + "$", string.Empty);

            var namespacesFragment = Regex.Split(qualifiedName, path);

            foreach (var fragment in namespacesFragment)
            {
                // Empty fragments come from leading or doubled separators and are skipped, so no
                // empty namespace part appears.
                if (!string.IsNullOrWhiteSpace(fragment))
                {
                    var identifierFragment = GenerateValidIdentifier(fragment, executeIfInvalid);

                    result.Append($"{separator}{identifierFragment}");
                }
            }

            return result.ToString();
        }

        private static void ThrowParsingException(string name)
        {
            // The message comes from the localized strings resource, with the original name
            // inserted.
            throw new GenerateIdentifierException(string.Format(strings.GenerateValidIdentifier_Unable_to_generate_valid_identifier_for__0_, name));
        }
    }
}
