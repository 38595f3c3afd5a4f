/*
 * Extension predicates classify a StudioLicense by edition and provider, and decide whether it
 * holds a usable Studio license. HasActiveStudioLicense combines the registration-state check from
 * IsActiveState with an exact product-code match against a fixed list.
 */
using UiPath.Studio.Contracts.Licensing;

namespace UiPath.Studio.App.License;

public static class LicenseExtensions
{
    public static bool IsCommunity(this StudioLicense license) =>
        license.Edition.Equals(Edition.Community);

    public static bool IsCommunityWithInternalProvider(this StudioLicense license) =>
        license.IsCommunity() && license.Provider == LicenseProvider.Internal;
    
    /// <summary>
    /// Trial licenses count here alongside Enterprise and UiPathers.
    /// </summary>
    public static bool IsEnterpriseOrUiPathersEdition(this StudioLicense license) =>
        license.Edition == Edition.Trial || license.Edition == Edition.Enterprise || license.Edition == Edition.UiPathers;
    

    public static bool HasActiveStudioLicense(this StudioLicense license) =>
        license.RegistrationState.IsActiveState() && license.Products.HasStudioProduct();

    private static List<string> StudioProducts = new(6) 
        { "STDCU", "STDNU", "STDXCU", "STDXNU", "STDPROCU", "STDPRONU" };

    /// <summary>
    /// Gives false for a null or empty collection. Otherwise it is true when any product Code
    /// equals one of the six listed codes, compared case-sensitively.
    /// </summary>
    public static bool HasStudioProduct(this IReadOnlyCollection<LicensingProduct> products) =>
        products != null && products.Any() && 
        products.Select(p => p.Code).Intersect(StudioProducts).Any();
}
