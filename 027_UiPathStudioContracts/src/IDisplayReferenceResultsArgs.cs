/*
 * Bundles grouped reference results with the request info and navigator passed alongside them.
 */
namespace UiPath.Studio.Contracts
{
    public interface IDisplayReferenceResultsArgs
    {
        IReferenceResultNavigator Navigator { get; }
        IRequestInfo RequestInfo { get; }
        System.Collections.Generic.IEnumerable<IGroupReferenceResults> Results { get; }
    }
}
