/*
 * Declares a designer messaging contract. SendMessage returns a result, and RegisterReceiver
 * returns an IDisposable, which is the interface's only way to end a registration.
 */
namespace System.Activities.Presentation.Common.Designer
{
    public interface IDesignerMessagingService
    {
        SendMessageResult SendMessage(DesignerMessage message);

        IDisposable RegisterReceiver(IDesignerMessageReceiver reciver);
    }


    public interface IDesignerMessageReceiver
    {
        string Id { get; }

        void ReceiveMessage(DesignerMessage message);
    }

    public enum SendMessageStatusCode
    {
        NotSet,
        Sent,
        SavedInQueue,
        Canceled
    }
}
