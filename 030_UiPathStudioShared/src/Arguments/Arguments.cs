/*
 * Holds the command-line switch strings for choosing the language and including prerelease items.
 */
namespace UiPath.Studio.Shared.Arguments
{
    public class Arguments
    {
        public const string Language="-language";
        public const string IncludePrerelease = "-prerelease";
    }
}
