/*
 * Mutable settings for verifying one argument by name and type, with a flag and names for a
 * temporary variable or another argument.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public sealed class DataVariationVerifyArgumentModel
{
    public string ArgumentName { get; set; }

    public string ArgumentType { get; set; }

    public bool VerifyWithTemporaryVariable { get; set; }

    public string VerifyWithTemporaryVariableName { get; set; }

    public string VerifyWithArgumentName { get; set; }
}
