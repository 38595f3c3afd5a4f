/*
 * Token subtype adding an API base URI and element instance id.
 */
namespace UiPath.ConnectionClient.Contracts;

public class CEToken : Token
{
    public string ApiBaseUri { get; set; }

    public int ElementInstanceId { get; set; }
}
