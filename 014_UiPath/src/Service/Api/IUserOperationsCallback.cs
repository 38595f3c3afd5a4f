/*
 * A callback contract that adds a user-info change notification to the sign-in callbacks.
 */
using System.Threading.Tasks;

namespace UiPath.Service.Api
{
    public interface IUserOperationsCallback : ISignInCallback
    {
        Task UserInfoChanged(UserInfoWrapper info);
    }
}
