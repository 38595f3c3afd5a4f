/*
 * Creates a message with a priority and text; the returned message is shown through its Show
 * method.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
  public interface IUserMessageService
  {
    IUserMessage NewMessage(MessagePriority priority, string message);
  }
}
