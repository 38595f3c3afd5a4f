/*
 * Navigates asynchronously to the source of a given reference result.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IReferenceResultNavigator
    {
        Task NavigateToSourceAsync(IReferenceResult result);
    }
}
