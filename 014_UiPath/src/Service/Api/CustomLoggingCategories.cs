/*
 * Static holder whose nested NuGet class has no members and serves only as a type.
 */
namespace UiPath.Service.Api;

public static class CustomLoggingCategories
{
    public class NuGet
    {
    }
}
