/*
 * Distinguishes generic error details from code error details, which carry a line and column.
 */
namespace UiPath.Studio.Contracts
{
    public enum GenericErrorDetailsSubType
    {
        GenericErrorDetails,
        CodeErrorsDetails
    }
}
