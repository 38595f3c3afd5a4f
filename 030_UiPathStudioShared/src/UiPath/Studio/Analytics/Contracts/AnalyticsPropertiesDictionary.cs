using System.Collections.Generic;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Analytics;

namespace UiPath.Studio.Analytics.Contracts
{
    public class AnalyticsPropertiesDictionary : Dictionary<AnalyticsEventsProperties, string>
    {
    }
}
