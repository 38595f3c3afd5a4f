/*
 * Mutable options for importing data variations: source, test case and invoked workflow paths plus
 * display flags. ShouldDisplayAutopilot starts true.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public record ImportDataVariationOptions
{
    public string SourceDataVariation { get; set; }

    public bool CanUpdateAll { get; set; }

    public bool IsDataImported { get; set; }

    public string TestCasePath { get; set; }

    public bool ShouldDisplayAutoGenerate { get; set; }

    public string InvokedWorkflowPath { get; set; }

    public bool ShouldDisplayAutopilot { get; set; } = true;
}
