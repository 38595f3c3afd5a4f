/*
 * Record describing one dialog button: an id, an optional label and cancel and default flags.
 */
namespace UiPath.Studio.Contracts.Records
{
    public sealed record MarkdownDialogButton
    {
        public int Id { get; set; }
        public string? Label { get; set; }
        public bool IsCancel { get; set; }
        public bool IsDefault { get; set; }
    }
}
