/*
 * Classifies a license by its product codes as an automation developer or a citizen developer.
 * Automation takes precedence, so a license holding both kinds of code counts only as an
 * automation developer. Both checks return false when Products is null or empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.App.License
{
    public static class StudioLicenseExtensions
    {
        public static bool IsAutomationDeveloper(this StudioLicense license)
        {
            // A null license throws a NullReferenceException here, because nothing guards the
            // receiver.
            var products = license.Products;
            if (products is null or { Count: 0 })
            {
                return false;
            }

            return products.Select(p => p.Code)
                           .Intersect(AutomationDeveloperProducts)
                           .Any();
        }

        public static bool IsCitizenDeveloper(this StudioLicense license)
        {
            var products = license.Products;
            if (products is null or { Count: 0 })
            {
                return false;
            }

            return products.Select(p => p.Code)
                           .Intersect(CitizenDeveloperProducts)
                           .Any() && !license.IsAutomationDeveloper();
        }

        private static readonly List<string> AutomationDeveloperProducts = new (6)
        {
            "STDCU",
            "STDNU",
            "STDPROCU",
            "STDPRONU"
        };

        private static readonly List<string> CitizenDeveloperProducts = new (6)
        {
            "STDXCU",
            "STDXNU"
        };
    }    
}
