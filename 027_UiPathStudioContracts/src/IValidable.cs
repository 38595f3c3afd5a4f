/*
 * Contract for objects that hand out their own IValidator.
 */
namespace UiPath.Studio.Contracts
{
    public interface IValidable
    {
        IValidator GetValidator();
    }
}
