/*
 * Fixed key names for command output, each equal to its own identifier, so Directory is
 * "Directory".
 */
namespace UiPath.Studio.Shared.CLI
{
    public static class CommandOutputKeys
    {
        public const string Directory = nameof(Directory);
        public const string Error = nameof(Error);
        public const string Files = nameof(Files);
        public const string Help = nameof(Help);
        public const string Uri = nameof(Uri);
    }
}
