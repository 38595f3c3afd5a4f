/*
 * Builds StudioLicense values and reads license fields. It offers an Undefined license, optionally
 * with an error message, maps a subscription code to an edition, and turns an end time into a
 * date. StudioLicense is a read-only holder whose values are set only in its constructor.
 */
using UiPath.Licensing;
using UiPath.Licensing.Library.Core.Models;
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared
{
    public static class LicenseUtils
    {
        /// <summary>
        /// A shared placeholder with Undefined edition and provider, the default registration state
        /// and null products.
        /// </summary>
        public static readonly StudioLicense UndefinedLicense = new StudioLicense(Edition.Undefined, default(RegistrationState), LicenseProvider.Undefined, null);

        public static StudioLicense UndefinedLicenseWithErrorMessage(string errorMessage)
        {
            return new StudioLicense(Edition.Undefined, default(RegistrationState), LicenseProvider.Undefined, null, errorMessage: errorMessage);
        }

        /// <summary>
        /// ENT and COM match as prefixes, the other codes only exactly, and case matters. For
        /// example, "ENT-01" gives Enterprise, while "trial", null or empty give Undefined.
        /// </summary>
        public static Edition GetEditionFromSubscriptionCode(string subscriptionCode)
        {
            if (string.IsNullOrEmpty(subscriptionCode))
                return Edition.Undefined;

            if (subscriptionCode.StartsWith("ENT"))
                return Edition.Enterprise;

            if (subscriptionCode.StartsWith("COM"))
                return Edition.Community;

            if (subscriptionCode.Equals("AAE"))
                return Edition.Academic;

            if (subscriptionCode.Equals("UIP"))
                return Edition.UiPathers;

            if (subscriptionCode.Equals("TRIAL"))
                return Edition.Trial;

            return Edition.Undefined;
        }

        /// <summary>
        /// The value is read as Unix seconds, not .NET ticks, and the time of day is dropped. Zero
        /// or a negative value means no end date. Example: 90000 seconds, one day plus one hour,
        /// gives the day after the epoch.
        /// </summary>
        public static DateTime? GetLicenseEndDateFromTicks(long ticks)
        {
            if (ticks <= 0)
                return null;

            return DateTimeOffset.FromUnixTimeSeconds(ticks).Date;
        }
    }

    public class StudioLicense
    {
        public Edition Edition { get; }
        public RegistrationState RegistrationState { get; }
        public DateTime? EndDate { get; }
        public LicenseProvider Provider { get; }
        public string LicenseModel { get; }
        public string ActivationId { get; }
        /// <summary>
        /// May be null, as in UndefinedLicense, and HasStudioProduct handles that case.
        /// </summary>
        public IReadOnlyCollection<LicensingProduct> Products { get; }
        public string ErrorMessage { get; }

        public StudioLicense(Edition edition, RegistrationState registrationState, LicenseProvider provider,
            IReadOnlyCollection<LicensingProduct> products, string activationId = null, DateTime? endDate = null,
            string licenseModel = null, string errorMessage = null)
        {
            Edition = edition;
            RegistrationState = registrationState;
            EndDate = endDate;
            Provider = provider;
            LicenseModel = licenseModel;
            ActivationId = activationId;
            Products = products;
            ErrorMessage = errorMessage;
        }
    }
}
