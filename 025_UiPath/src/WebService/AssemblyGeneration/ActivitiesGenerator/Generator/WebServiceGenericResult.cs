/*
 * Pairs a web service call's payload with a success flag, an optional error message and an
 * optional extra info URI string. Success sets only the payload, the Error overloads always mark
 * failure and may omit the payload, and WrapObject takes every value explicitly.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

public sealed class WebServiceGenericResult<T>
{
    /// <summary>
    /// Leaves every property at its default, so IsSuccess starts false.
    /// </summary>
    public WebServiceGenericResult()
    {
    }

    public WebServiceGenericResult(T webServiceInnerObject, bool status, string customErrorMessage = null, string aditionalInfoExternalStringUri = null)
    {
        WebServiceInnerObject = webServiceInnerObject;
        IsSuccess = status;
        CustomErrorMessage = customErrorMessage;
        AditionalInfoExternalStringUri = aditionalInfoExternalStringUri;
    }

    public T WebServiceInnerObject { get; set; }
    public bool IsSuccess { get; set; }
    public string CustomErrorMessage { get; set; }
    public string AditionalInfoExternalStringUri { get; set; }

    public static WebServiceGenericResult<T> Success(T obj)
    {
        return new WebServiceGenericResult<T>(obj, true);
    }

    public static WebServiceGenericResult<T> Error(T obj, string customMessage = null, string additionalInfoExternalString = null)
    {
        return new WebServiceGenericResult<T>(obj, false, customMessage, additionalInfoExternalString);
    }

    public static WebServiceGenericResult<T> Error()
    {
        // The payload is default(T), which is null for reference types.
        return new WebServiceGenericResult<T>(default, false);
    }

    public static WebServiceGenericResult<T> Error(string customMessage, string additionalInfoExternalStringUri = null)
    {
        return new WebServiceGenericResult<T>(default, false, customMessage, additionalInfoExternalStringUri);
    }

    public static WebServiceGenericResult<T> WrapObject(T obj, bool status, string customMessage, string additionalInfoExternalStringUri = null)
    {
        return new WebServiceGenericResult<T>(obj, status, customMessage, additionalInfoExternalStringUri);
    }
}
