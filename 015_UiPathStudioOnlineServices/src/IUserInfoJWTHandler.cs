/*
 * Declares async reading of user identity and expiry from an access token.
 */
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices;

public interface IUserInfoJWTHandler
{
    Task<UserInfoJWTPayload> GetUserInfo(string accessToken);
    Task<DateTimeOffset?> GetTokenExpiration(string accessToken);
}
