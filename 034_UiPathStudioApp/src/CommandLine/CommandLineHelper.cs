/*
 * Formats example command lines with CommandLineParser's default parser and handles verb groups
 * and path escaping. FilterVerbGroup drops everything up to and including the first argument
 * matching the group, comparing the argument in lowercase, and returns an empty array when no
 * argument matches. EscapePath replaces spaces with "%20" and ';' with "%2C", and UnescapePath
 * reverses both replacements.
 */
using CommandLine;
using System;
using System.Linq;

namespace UiPath.Studio.App.CommandLine;

public static class CommandLineHelper
{
    public static string FormatCommandLine<T>(string verbGroup, T verbArguments)
    {
        return $"{verbGroup} {Parser.Default.FormatCommandLine(verbArguments)}";
    }

    public static string FormatCommandLine<T>(T verbArguments)
    {
        return Parser.Default.FormatCommandLine(verbArguments);
    }

    public static string[] FilterVerbGroup(string verbGroup, string[] arguments)
    {
        return arguments
            .SkipWhile(arg => arg.ToLowerInvariant() != verbGroup)
            .Skip(1)
            .ToArray();
    }

    public static string EscapePath(string path)
    {
        return path.Replace(" ", "%20").Replace(';'.ToString(), "%2C");
    }

    public static string UnescapePath(string path)
    {
        return path.Replace("%20", " ").Replace("%2C", ';'.ToString());
    }

}
