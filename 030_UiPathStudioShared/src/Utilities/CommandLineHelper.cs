/*
 * Builds command lines from argument objects with the CommandLine library's default parser,
 * optionally prefixed by a verb group, and strips a verb group from incoming arguments.
 */
using System;
using System.Linq;

using CommandLine;

namespace UiPath.Studio.Shared.Utilities
{
    public static class CommandLineHelper
    {
        public static string FormatCommandLine<T>(string verbGroup, T verbArguments)
        {
            return verbGroup + " " + Parser.Default.FormatCommandLine(verbArguments);
        }

        public static string FormatCommandLine<T>(T verbArguments)
        {
            return Parser.Default.FormatCommandLine(verbArguments);
        }

        /// <summary>
        /// Returns the arguments after the first one equal to verbGroup. Only the arguments are
        /// lower-cased, so verbGroup must be lower case to match. For example, ["x","PACK","-o"]
        /// with "pack" gives ["-o"], and no match gives an empty array.
        /// </summary>
        public static string[] FilterVerbGroup(string verbGroup, string[] arguments)
        {
            return arguments.SkipWhile(arg => arg.ToLowerInvariant() != verbGroup).Skip(1).ToArray();
        }
    }
}
