/*
 * Navigates to the place an error's details point to, returning a bool for success.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IErrorNavigatorService
    {
        Task<bool> NavigateToErrorAsync(IErrorDetails errorDetails);
    }
}
