/*
 * Lists license editions, with Undefined first, so default(Edition) is Undefined. Declares async
 * calls that push studio license and user info, each returning success.
 */
using System.Threading.Tasks;
using UiPath.Service.Api;

namespace UiPath.Studio.Contracts.Licensing
{
  public enum Edition
  {
    Undefined,
    Free,
    Community,
    Academic,
    Trial,
    Enterprise,
    UiPathers,
  }

  public interface ILicenseInfoApiProjectEndpoint
  {
    Task<bool> SetStudioLicense(StudioLicenseInfo studioLicenseInfo);

    Task<bool> SetUserInfo(UserInfoWrapper userInfo);

    Task<bool> SetUserStateChanged(UserInfoWrapper userInfo);
  }
}
