namespace UiPath.Studio.Contracts.Profile
{
  /// <summary>
  /// Service for mapping license products to profile keys via .json files
  /// </summary>
  public interface ILicenseProfileService
  {
    string GetProfileKeyFromProduct(string product);
  }
}
