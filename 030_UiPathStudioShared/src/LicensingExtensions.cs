/*
 * Predicates over licenses and product lists. They check whether a list holds any of the fixed
 * Studio product codes, which edition a license has, and whether a license has an active
 * registration state together with a Studio product.
 */
using UiPath.Licensing;
using UiPath.Licensing.Library.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Shared
{
    public static class LicensingExtensions
    {
        //All Studio plans
        private static List<string> StudioProducts = new List<string> { "STDCU", "STDNU", "STDXCU", "STDXNU", "STDTCU", "STDTNU" };

        public static bool HasStudioProduct(this IReadOnlyCollection<LicensingProduct> products)
        {
            if (products == null || !products.Any())
                return false;

            // Codes must match exactly, case included. A null or empty list gives false.
            return products.Select(p => p.Code).Intersect(StudioProducts).Any();
        }

        public static bool IsCommunity(this StudioLicense license)
            => license.Edition.Equals(Edition.Community);

        public static bool IsEnterpriseOrUiPathersEdition(this StudioLicense license)
        {
            // Trial counts here along with Enterprise and UiPathers.
            return license.Edition == Edition.Trial || license.Edition == Edition.Enterprise || license.Edition == Edition.UiPathers;
        }

        public static bool HasActiveStudioLicense(this StudioLicense license)
        {
            return license.RegistrationState.IsActiveState()
                   && HasStudioProduct(license.Products);
        }
    }
}
