/*
 * A dictionary type from analytics event properties to string values, with no added members.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Analytics.Contracts
{
    public class AnalyticsPropertiesDictionary : Dictionary<AnalyticsEventsProperties, string>
    {
    }
}
