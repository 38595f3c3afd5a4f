/*
 * Holds feature keys and values as two separate, settable string lists.
 */
namespace UiPath.Studio.OnlineServices.Models;

public sealed class WebFeatures
{
    public List<string> Keys { get; set; }

    public List<string> Values { get; set; }
}
