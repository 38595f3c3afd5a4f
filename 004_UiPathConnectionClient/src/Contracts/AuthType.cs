/*
 * Data contract holding an authentication type as one string.
 */
namespace UiPath.ConnectionClient.Contracts;

public class AuthType
{
    public string Type { get; set; }
}
