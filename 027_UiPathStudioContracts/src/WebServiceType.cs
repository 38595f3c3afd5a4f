/*
 * Sets the web service kind: Soap is zero and Swagger is one.
 */
namespace UiPath.Studio.Contracts
{
    public enum WebServiceType
    {
        Soap = 0,
        Swagger = 1
    }
}
