/*
 * Turns an analytics event into its reported name. For example, a member named A_B becomes
 * "S.A.B".
 */
using System;

namespace UiPath.Studio.Analytics.Contracts
{
	public static class EventHelpers
	{
		public static string ToAnalyticsName(this AnalyticsEvents evt)
		{
			var result = evt.ToString();
			result = "S." + result.Replace("_", ".");
			return result;
		}
	}
}
