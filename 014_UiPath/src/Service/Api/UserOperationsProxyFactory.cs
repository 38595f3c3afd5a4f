/*
 * Builds an IUserOperations proxy over the user service connection with the given callback
 * handler.
 */
namespace UiPath.Service.Api
{
    public static class UserOperationsProxyFactory
    {
        public static IUserOperations Create(IUserOperationsCallback events)
        {
            return Api.Communication.GivenCallback(events).CreateUserServiceProxy<IUserOperations>();
        }
    }
}
