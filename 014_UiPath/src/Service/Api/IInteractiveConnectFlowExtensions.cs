/*
 * Sign-in wrapper that first calls ForegroundHelper.TryAllowAnyoneToSetForegroundWindow, then
 * awaits the flow's SignIn and turns a null result into a TimeoutException.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Service.Api
{
    public static class IInteractiveConnectFlowExtensions
    {
        public static async Task<UserInfo> SignInYieldForeground(
            this IInteractiveConnectFlow interactiveConnectFlow,
            SignInParameters parameters,
            CancellationToken ct = default)
        {
            ForegroundHelper.TryAllowAnyoneToSetForegroundWindow();

            return await interactiveConnectFlow.SignIn(parameters, ct) ?? throw new System.TimeoutException();
        }
    }
}
