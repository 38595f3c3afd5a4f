/*
 * An interface with no members, so implementing it adds no code.
 */
namespace UiPath.Studio.Contracts
{
    public interface ILogin
    {
    }
}
