/*
 * Plain data holder pairing a source id and document path with a destination id and document path.
 */
namespace UiPath.Studio.Workflow.Shared.Triggers
{
    public class BreakpointMapping
    {
        public string SourceIdRef { get; set; }
        public string SourceDocumentAbsolutePath { get; set; }
        public string DestinationIdRef { get; set; }
        public string DestinationDocumentAbsolutePath { get; set; }
    }
}
