/*
 * Command-line constants: a semicolon path separator and percent-encoded space and comma.
 */
namespace UiPath.Studio.App.CommandLine;

public static class Constants
{
    public const char PathSeparator = ';';
    public const string SpaceEncode = "%20";
    public const string SeparatorEncode = "%2C";
}
