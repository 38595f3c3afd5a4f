/*
 * Three named kinds of web service description: Soap, Swagger and Postman.
 */
namespace UiPath.WebService.AssemblyGeneration
{
    public enum WebServiceType
    {
        Soap,
        Swagger,
        Postman
    }
}
