/*
 * Parameterless sign-in that calls ForegroundHelper.TryAllowAnyoneToSetForegroundWindow, sends
 * SignInCore with no request timeout, and throws TimeoutException when it returns false.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public static class IUserOperationsExtensions
    {
        public static async Task SignIn(this IUserOperations userOperations)
        {
            ForegroundHelper.TryAllowAnyoneToSetForegroundWindow();

            if (!await userOperations.SignInCore(new Message { RequestTimeout = Timeout.InfiniteTimeSpan }))
                throw new System.TimeoutException();
        }
    }
}
