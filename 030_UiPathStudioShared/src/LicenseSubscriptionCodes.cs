/*
 * One short subscription code string for each edition name except Undefined.
 */
namespace UiPath.Studio.Shared
{
    public static class LicenseSubscriptionCodes
    {
        public const string Enterprise = "ENT";
        public const string Community = "COM";
        public const string Trial = "TRIAL";
        public const string Academic = "AAE";
        public const string UiPathers = "UIP";
    }
}
