/*
 * String keys for command output values; each constant's value equals its own name, for example
 * Error is "Error".
 */
namespace UiPath.Studio.App.CommandLine;

public static class CommandOutputKeys
{
    public const string Directory = nameof(Directory);
    public const string Error = nameof(Error);
    public const string Success = nameof(Success);
    public const string Files = nameof(Files);
    public const string Help = nameof(Help);
    public const string Uri = nameof(Uri);
}
