/*
 * Only TestDataQueue and Entity count as dynamic. Every other value, including any added later,
 * falls through to false.
 */
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Extension;

public static class DataVariationSharedExtensions
{
    public static bool IsDynamic(this DataVariationType dataVariationType)
    {
        return dataVariationType switch
        {
            DataVariationType.TestDataQueue => true,
            DataVariationType.Entity => true,
            _ => false
        };
    }
}
