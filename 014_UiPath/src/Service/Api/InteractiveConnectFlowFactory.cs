/*
 * Builds an IInteractiveConnectFlow proxy over the user service connection, sending callbacks to
 * the given ISignInCallback.
 */
namespace UiPath.Service.Api
{
    public static class InteractiveConnectFlowFactory
    {
        public static IInteractiveConnectFlow Create(ISignInCallback events)
        {
            return Api.Communication.GivenCallback(events).CreateUserServiceProxy<IInteractiveConnectFlow>();
        }
    }
}
