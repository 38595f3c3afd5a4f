using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices;

/// <summary>
/// Reads the signed-in user's access token (a JWT) without validating it: the user and organization
/// from its payload, the expiration from its "exp" claim.
/// </summary>
public sealed class UserInfoJWTHandler : IUserInfoJWTHandler
{
    public Task<UserInfoJWTPayload> GetUserInfo(string accessToken) =>
        Task.FromResult(JsonConvert.DeserializeObject<UserInfoJWTPayload>(Base64UrlEncoder.Decode(new JsonWebToken(accessToken).EncodedPayload)));

    public Task<DateTimeOffset?> GetTokenExpiration(string accessToken)
    {
        var validTo = new JsonWebToken(accessToken).ValidTo;
        return Task.FromResult(validTo == DateTime.MinValue ? null : (DateTimeOffset?)new DateTimeOffset(validTo, TimeSpan.Zero));
    }
}
