using System;

namespace UiPath.Studio.Contracts.Interfaces
{
    /// <summary>
    ///  These mehods are implemented in the studio assembly.
    /// The implementations do not belong to any feature assembly and therefore not needed in this assembly.
    /// </summary>
    public static class UserMessageExtendedNoOp
    {
        public static IUserMessage WithTitle(this IUserMessage message, string title)
        {
            return (message as IUserMessageExtended)?.WithTitle(title) ?? message;
        }

        public static IUserMessage WithDetails(this IUserMessage message, string details)
        {
            return (message as IUserMessageExtended)?.WithDetails(details) ?? message;
        }

        public static IUserMessage WithException(this IUserMessage message, Exception exception)
        {
            return (message as IUserMessageExtended)?.WithException(exception) ?? message;
        }
        
        public static IUserMessage QueryUser(this IUserMessage message, UserQuery query)
        {
            return (message as IUserMessageExtended)?.QueryUser(query) ?? message;
        }

        public static IUserMessage WithCopyToClipboard(this IUserMessage message)
        {
            return (message as IUserMessageExtended)?.WithCopyToClipboard() ?? message;
        }
    }
}
