/*
 * Looks up DiffInfo for a diagram element by id reference string, model item or model property.
 */
using System.Activities.Presentation.Model;

namespace System.Activities.Presentation.Common.Diff
{
    public interface IDiffDataProviderService
    {
        DiffInfo GetDiffInfo(string idRef);

        DiffInfo GetDiffInfo(ModelItem modelItem);

        DiffInfo GetDiffInfo(ModelProperty modelProperty);
    }
}
