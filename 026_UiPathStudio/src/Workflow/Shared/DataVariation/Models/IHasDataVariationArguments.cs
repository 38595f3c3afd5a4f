/*
 * Contract for types exposing a sequence of data variation argument models.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public interface IHasDataVariationArguments
{
    IEnumerable<DataVariationArgumentModel> Arguments { get; }
}
