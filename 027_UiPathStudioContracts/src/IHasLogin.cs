/*
 * Exposes an ILogin instance through a read-only Login property.
 */
namespace UiPath.Studio.Contracts
{
    public interface IHasLogin
    {
        ILogin Login { get; }
    }
}
