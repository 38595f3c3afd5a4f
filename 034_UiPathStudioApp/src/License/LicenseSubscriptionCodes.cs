/*
 * Holds the known subscription-code strings and turns a code into an Edition. A switch handles
 * exact matches first, and only codes it does not list reach the prefix checks for the enterprise
 * and community codes.
 */
using UiPath.Studio.Contracts.Licensing;


namespace UiPath.Studio.App.License
{
    public static class LicenseSubscriptionCodes
	{
		public const string Enterprise = "ENT";
		public const string Pro = "PRO";
		public const string NotForResale = "NFR";
		public const string Community = "COM";
		public const string Trial = "TRIAL";
		public const string ProTrial = "PRO-TRIAL";
		public const string Academic = "AAE";
		public const string UiPathers = "UIP";
        public const string EntUiPathers = "ENT-UIPATH";
        public const string UiCloud = "UiCLOUD";
        public const string FreeSku = "FREESKU";
        public const string Kit = "KIT";

		public static Edition GetEditionFromSubscriptionCode(string subscriptionCode)
		{
			switch (subscriptionCode)
			{
				// Catching null here keeps the StartsWith calls below from running on a null
				// string.
				case null:
					return Edition.Undefined;
				case Trial:
				case ProTrial:
					return Edition.Trial;
				case Academic:
					return Edition.Academic;
				case UiPathers:
				case EntUiPathers:
				case UiCloud:
					return Edition.UiPathers;
				case FreeSku:
				case Kit:
					return Edition.Free;
				// Both of these codes count as Enterprise, even though only the enterprise prefix
				// check below names it.
				case Pro:
				case NotForResale:
					return Edition.Enterprise;
			}

			// "ENT-UIPATH" also starts with the enterprise code, but the switch already mapped it
			// to UiPathers, so it never gets here. An unlisted code such as "ENTX" would give
			// Enterprise.
			if (subscriptionCode.StartsWith(Enterprise))
				return Edition.Enterprise;
			
			if (subscriptionCode.StartsWith(Community))
				return Edition.Community;
			
			return Edition.Undefined;
		}	
	}
}
