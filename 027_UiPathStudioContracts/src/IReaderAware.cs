/*
 * Asks asynchronously whether an object can use a given reader result.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IReaderAware
    {
        Task<bool> CanUseReaderResult(object readResult);
    }
}
