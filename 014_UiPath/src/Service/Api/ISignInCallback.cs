/*
 * Callback contract that asks a client to bring itself to the front.
 */
namespace UiPath.Service.Api;

public interface ISignInCallback
{
    Task BringClientToFront();
}
