/*
 * Generic error details extended with a line and column position.
 */
namespace UiPath.Studio.Contracts
{
    public interface ICodeErrorsDetails : IGenericErrorDetails
    {
        int Line { get; set; }

        int Column { get; set; }
    }
}
