/*
 * Contract for types exposing a sequence of data variation verify argument models.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public interface IHasVerifyArguments
{
    IEnumerable<DataVariationVerifyArgumentModel> VerifyArguments { get; }
}
