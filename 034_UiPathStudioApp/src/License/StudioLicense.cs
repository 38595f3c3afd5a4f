/*
 * An immutable license snapshot holding edition, registration state, provider, products and
 * related data, with helpers to query it and to choose among several. SelectHighest prefers active
 * licenses, then expired ones, taking the highest Edition value within each group. After that it
 * takes the first license that carries an error message, and finally the shared Undefined
 * instance. The product checks compare product codes against a fixed list of studio codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts.Licensing;

namespace UiPath.Studio.App.License
{
    public sealed class StudioLicense
    {
        /// <summary>
        /// A single shared instance, so every fallback from SelectHighest is this same object.
        /// </summary>
        public static readonly StudioLicense Undefined = new StudioLicense(Edition.Undefined, RegistrationState.NoLicenseAvailable,
                                                                           LicenseProvider.Undefined, null, null, null);

        public StudioLicense(Edition edition, RegistrationState registrationState, LicenseProvider provider, IReadOnlyCollection<LicensingProduct> products,
                             string activationId = null, DateTime? endDate = null, string licenseModel = null, string errorMessage = null, string subscriptionCode = null)
        {
            Edition = edition;
            RegistrationState = registrationState;
            EndDate = endDate;
            Provider = provider;
            LicenseModel = licenseModel;
            ActivationId = activationId;
            Products = products;
            ErrorMessage = errorMessage;
            SubscriptionCode = subscriptionCode;
        }

        public Edition Edition { get; }
        public string SubscriptionCode { get; }
        public RegistrationState RegistrationState { get; }
        public DateTime? EndDate { get; }
        public LicenseProvider Provider { get; }
        public string LicenseModel { get; }
        public string ActivationId { get; }
        public IReadOnlyCollection<LicensingProduct> Products { get; }
        public string ErrorMessage { get; }

        public static StudioLicense SelectHighest(params StudioLicense[] licenses)
        {
            if (licenses == null || licenses.Length == 0)
            {
                return Undefined;
            }

            // OfType drops null array entries. Ordering uses the enum's underlying values, so the
            // highest numeric edition wins. On a tie, array order decides because
            // OrderByDescending is stable.
            var activeLicense = licenses
                               .OfType<StudioLicense>()
                               .Where(l => l.RegistrationState.IsActiveState())
                               .OrderByDescending(l => l.Edition)
                               .FirstOrDefault();
            if (activeLicense == null)
            {
                // Expired licenses are the second choice, again picking the highest edition.
                var expiredLicense = licenses
                                    .OfType<StudioLicense>()
                                    .Where(l => l.RegistrationState == RegistrationState.LicenseExpired)
                                    .OrderByDescending(l => l.Edition)
                                    .FirstOrDefault();
                if (expiredLicense != null)
                {
                    return expiredLicense;
                }

                // With no active or expired candidates, the first license that has a non-empty
                // error message is returned. If there is none, the result is Undefined.
                return licenses
                      .OfType<StudioLicense>()
                      .FirstOrDefault(l => !string.IsNullOrEmpty(l.ErrorMessage)) ?? Undefined;
            }

            return activeLicense;
        }

        public static StudioLicense CreateUndefinedWithErrorMessage(string errorMessage)
        {
            // Products is null here, so HasStudioProduct returns false for these instances.
            return new StudioLicense(Edition.Undefined, RegistrationState.NoLicenseAvailable, LicenseProvider.Undefined,
                errorMessage: errorMessage, products: null);
        }

        public bool IsCommunity() => Edition.Equals(Edition.Community);

        public bool IsCommunityWithInternalProvider() => IsCommunity() && Provider == LicenseProvider.Internal;

        /// <summary>
        /// Trial counts together with Enterprise and UiPathers here. Academic, Free and Community
        /// do not.
        /// </summary>
        public bool IsEnterpriseOrUiPathersEdition() => Edition == Edition.Trial || Edition == Edition.Enterprise || Edition == Edition.UiPathers;

        public bool IsActive() => RegistrationState.IsActiveState();

        public bool HasActiveStudioLicense() => IsActive() && HasStudioProduct();

        public static DateTime? GetLicenseEndDateFromTicks(long ticks)
        {
            // Zero or negative input means no end date. The value is read as Unix seconds, not
            // .NET ticks. For example, 86400 yields the day after the epoch.
            if (ticks <= 0)
            {
                return null;
            }

            return DateTimeOffset.FromUnixTimeSeconds(ticks).Date;
        }

        public bool HasStudioProduct()
        {
            if (Products is null or { Count: 0 })
            {
                return false;
            }

            // Intersect uses default string equality, so codes must match exactly, including case.
            return Products.Select(p => p.Code).Intersect(StudioProducts).Any();
        }

        /// <summary>
        /// These six codes are the union of the automation and citizen developer lists in
        /// StudioLicenseExtensions.
        /// </summary>
        private static readonly List<string> StudioProducts = new (6)
        {
            "STDCU",
            "STDNU",
            "STDXCU",
            "STDXNU",
            "STDPROCU",
            "STDPRONU"
        };
    }
}
