using UiPath.Studio.ObjectBrowser.Core.Interfaces;

namespace UiPath.Studio.ObjectBrowser.Core.Services;

/// <summary>
/// The activity-object inspector coded workflows register (016 ServiceRegistry).
/// </summary>
public class ActivityObjectInspector : IActivityObjectInspector
{
}
