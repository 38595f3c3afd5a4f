/*
 * Describes a removal of errors: the affected file path and, optionally, their origin.
 */
namespace UiPath.Studio.Contracts.Interfaces.Errors
{
    public class ErrorsRemovedEventArgs
    {
        public string FilePath { get; set; }

        public ErrorOrigin? Origin { get; set; }
    }
}
