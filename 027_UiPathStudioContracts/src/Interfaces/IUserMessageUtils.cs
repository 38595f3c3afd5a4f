/*
 * Provides shortcuts that create a message of a fixed priority from the service, add a title,
 * details and exception when the message supports the extended interface, then show it. A plain
 * message is shown without those extras. A null service, or a null message returned by NewMessage,
 * makes the call return null instead of throwing.
 */
using System;

namespace UiPath.Studio.Contracts.Interfaces
{
    public static class IUserMessageUtils
    {
        public static bool? ShowError(this IUserMessageService service, string errorMessage = null, string title = null, Exception exception = null, string details = null)
        {
            var message = service?.NewMessage(MessagePriority.Error, errorMessage);
            (message as IUserMessageExtended)?.WithTitle(title)?.WithException(exception)?.WithDetails(details);
            // Show's result is passed back as is. A null return means no message was created.
            return message?.Show();
        }

        /// <summary>
        /// The information variant takes no exception, so only a title and details can be added.
        /// </summary>
        public static bool? ShowInformation(this IUserMessageService service, string message, string title = null, string details = null)
        {
            var userMessage = service?.NewMessage(MessagePriority.Info, message);
            (userMessage as IUserMessageExtended)?.WithTitle(title)?.WithDetails(details);
            return userMessage?.Show();
        }

        public static bool? ShowWarning(this IUserMessageService service, string errorMessage = null, string title = null, Exception exception = null, string details = null)
        {
            var message = service?.NewMessage(MessagePriority.Warning, errorMessage);
            (message as IUserMessageExtended)?.WithTitle(title)?.WithDetails(details).WithException(exception);
            return message?.Show();
        }
    }
}
