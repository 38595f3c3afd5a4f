/*
 * Error details pointing at an activity in a file, with caption, content text and a documentation
 * link.
 */
using UiPath.Shared.Workflow;

namespace UiPath.Studio.Contracts
{
    public interface IGenericErrorDetails : IErrorDetails
    {
        CompositeActivityId ActivityId { get; }

        string FilePath { get; }

        string Content { get; }

        string ContentCaption { get; }

        string DocumentationLink { get; }
    }
}
