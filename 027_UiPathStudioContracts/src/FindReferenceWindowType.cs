/*
 * Selects which results a find window lists: references, replace results or implementation
 * results.
 */
namespace UiPath.Studio.Contracts
{
    public enum FindReferenceWindowType
    {
        FindReferences,
        FindReplaceResultsReferences,
        FindImplementationResultsReferences
    }
}
