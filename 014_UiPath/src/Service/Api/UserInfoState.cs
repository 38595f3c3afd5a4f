/*
 * Sign-in states written to JSON as member names, so "Signedin" keeps its casing.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace UiPath.Service.Api
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UserInfoState
    {
        SignInUnavailable = 0,
        SignedOut = 1,
        Signedin = 2
    }
}
