/*
 * Value is a nullable bool, so null is a third outcome besides true and false.
 */
namespace UiPath.Studio.Contracts.UserInput
{
    public interface IConfirmationResult
    {
        bool? Value { get; }
    }
}
